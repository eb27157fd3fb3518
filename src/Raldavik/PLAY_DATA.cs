/*
 * Static state for a single song play: the entry key, the chosen song and difficulty, items used,
 * gauges, judgement counts, rewards and play time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Raldavik
{
	public class PLAY_DATA
	{
		public static string enter_key;
		
		//서버 통신용 데이터
		public static int song_idx;
		public static int song_difficulty;
		/// <summary>
		/// Created once when the class loads; nothing in this class clears it between plays.
		/// </summary>
		public static List<string> use_item_info = new List<string>();
		public static int use_item_cost;
		
		public static int HpKeeper;
		public static int ComboGuardGage;
		public static int ComboGuardCount;
		public static int FeverGage;
		public static int score;
		public static int clear_flag;
		public static int clear_rank;
		public static int perfect;
		public static int perfect2;
		public static int good;
		public static int bad;
		public static int miss;
		public static int maxcombo;
		public static int get_point;
		public static int get_exp;
		public static int get_medal;
		public static int get_heart;
		public static int get_score;
		public static int music_speed;
		public static int spirit_idx;
		public static int spirit_level;
		public static int play_time;
	}
}
