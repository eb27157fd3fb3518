/*
 * Player settings held as statics, with defaults: quality 1, display and effects on, push on, both
 * volumes at 1.0, and the tutorial not completed.
 */
using UnityEngine;

namespace Raldavik
{	
	public class OPTION_DATA 
	{
		public static int GraphicQuality = 1;
		public static bool SpiritDisplay = true;
		public static bool MissEffect = true;
		public static bool TouchEffect = true;
		public static bool PushOn = true;
		public static int SyncValue;
		
		//볼륨 조절
		public static float Volume_BGM = 1.0f;  
		public static float Volume_FX = 1.0f;
		
		public static bool TutorialCompleted = false;
		
		public static bool NetImageDown = true;
	}
}
