/*
 * Static flags and ids shared between screens for club, ranking, player-speed, tutorial and intro
 * state; the page and uid values default to -1.
 */
using UnityEngine;

namespace Raldavik
{
	public class FLAG 
	{
		public static long club_home_id;
		public static int club_home_flag = 0;
		public static int SpiritSceneBeforePage = -1;
		public static long AddFriendUid = -1;  
		public static bool club_now_view_official = false;
		public static int rank_home_flag = 0;
		public static bool player_fast_mode = false; 
	
		public static bool tutorial_mode = false;
		public static bool NowIntroAnimation;
	}
}
