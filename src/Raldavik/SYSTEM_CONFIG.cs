/*
 * Two static switches: patching is off by default and guest login is 0.
 */
using UnityEngine;

namespace Raldavik
{	
	public class SYSTEM_CONFIG
	{
		public static bool patch_enable = false;
		
		public static int guest_login = 0;
	}
}
