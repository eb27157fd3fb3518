/*
 * Holds the client's game state as static fields and collections: version, currencies, profile,
 * cards, shop, rankings, clubs, friends, chat and songs. Each collection is created when the class
 * loads, so a reader finds it empty rather than null. The exception is the slots inside the two
 * shop arrays. Two setters keep level values in step with experience totals. Two sorters reorder
 * the friend ranking list in place.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Raldavik
{
	public class GAME_DATA
	{
		//version
		public static string version_display = "1.0.0";
		/// <summary>
		/// Built-in version values that the class starts with.
		/// </summary>
		public static int version_code = 1;
		
		//login
		public static bool isAuthProcess = false;
		public static bool isFirstStep = false;
		
		//my general info
		public static int point;
		public static int dailyHeart;
		public static int heart;
		public static int medal;
		public static int diamond;
		public static int notesymbols;
		public static long nextNoteIncreaseTime;
		public static int photo_slot_count;
		public static string photo;
		public static string photo2;
		public static string photo3;
		public static string photo4;
		public static string nickname;
		public static int birth;
		public static int gender;
		public static int areano;
		public static string blood_type;
		public static int constellation;
		public static int popularity;
		public static long exp;
		public static long gamescore;
		public static int medaldonation;
		
		public static int cash_exp;
		
		public static int level;
		public static int cash_level;
		public static int gamerank;
		public static int popularityrank;
		public static int medalrank;
		
		public static int daily_loginreward_check;
		public static int first_payment_check;
		public static int edit_nickname_voucher;
		public static int edit_birthday_voucher;
		public static int edit_introduce_voucher;
		
		public static int card_voucher_low;
		public static int card_voucher_mid;
		public static int card_voucher_high;
		public static long main_card_id;
		/// <summary>
		/// Both reward objects exist from load, so they are not null before their first use.
		/// </summary>
		public static DAILY_REWARD_ITEM daily_reward_item = new DAILY_REWARD_ITEM();
		public static DAILY_REWARD_CHECK daily_reward_check = new DAILY_REWARD_CHECK();
		
		public static Dictionary<int, MUSIC_OBJECT> dicMusicList = new Dictionary<int, MUSIC_OBJECT>();
		
		
		
		//card info		
		public static int card_max_slot = 15;
		public static Dictionary<int, ITEM_OBJECT> dicGameItemList = new Dictionary<int, ITEM_OBJECT>(); //붙일 아이템 정보 리스트(상점구매+타이틀아이템)
		
		/// <summary>
		/// Both shop arrays have seven slots, and each slot stays null until some code assigns a
		/// collection to it.
		/// </summary>
		public static Dictionary<int, SHOP_ITEM>[] dicShopItemList = new Dictionary<int, SHOP_ITEM>[7]; //[0:BACKGROUND][1:LIVE][2:EFFECT][3:BODY][4:CHAR][5:SPIRIT][6:TITLE]
		public static List<SHOP_ITEM>[] listShopItemList = new List<SHOP_ITEM>[7];
		public static Dictionary<int, int> dicVoucherList = new Dictionary<int, int>();                //내가 보유한 바우쳐 리스트
		
		//my card info
		public static Dictionary<long, SPIRIT_CARD> dicSpiritCardlist = new Dictionary<long, SPIRIT_CARD>();  //내가 보유한 정령카드 리스트
		public static List<long> listMyCardIndex = new List<long>();
		
		//other info			
		public static Dictionary<long, USER_PROFILE_DETAIL> dicUserDetailList = new Dictionary<long, USER_PROFILE_DETAIL>();
		/// <summary>
		/// Kept as a separate list next to dicUserDetailList; this class does nothing to keep the
		/// list and the dictionary in step, and the same holds for the music top-1 and club detail
		/// pairs.
		/// </summary>
		public static List<long> listUserDetailRef = new List<long>();
		
		public static List<USER_PROFILE> listRecommendedUsers = new List<USER_PROFILE>();
		
		public static List<USER_PROFILE> listMusicTopRanker = new List<USER_PROFILE>();

		public static Dictionary<int, USER_PROFILE> dicMusicTop1List = new Dictionary<int, USER_PROFILE>();
		public static List<int> listMusicTop1Ref = new List<int>();
		
		public static Dictionary<int, string> dicIngameMessage = new Dictionary<int, string>();
		
		public static int vote_count;
		public static bool isVotePeriod;
		public static Dictionary<int, VOTE_SINGER_INFO> dicVoteSingerList = new Dictionary<int, VOTE_SINGER_INFO>();

		//today
		public static string strDailyNotice;
		public static string strDailyEvent;
		public static List<POPUP_NOTICE> listPopupNotice = new List<POPUP_NOTICE>();
		public static List<POPUP_EVENT> listPopupEvent = new List<POPUP_EVENT>();
		
		public static List<long> listNewChatUserList = new List<long>();
		
		//////////////
		//club list
		public static long joining_club_id;
		public static long club_id;
		public static string clubname;             
		public static string club_photo;               
		public static string club_intro;              
		public static int club_member_count;
		public static long club_master_uid;
		public static int club_join_type;               
		public static string club_new_notice;
		public static string club_new_board;
		public static int club_medal;
		public static long club_rank;
		public static long club_myrank;
		public static List<long> club_new_member_uid = new List<long>();
		
		//friend
		public static int friend_count;
		public static int friends_slot_count;
		public static List<long> friend_uid = new List<long>();
		
		public static long notesymbols_utc;
		public static long dailyheart_utc;
		public static long utc_date;
		public static int weekno;
		public static long club_rejoin_utc;
		public static int gamerank_inclub;
		public static int popularityrank_inclub;
		public static int medalrank_inclub;
		public static int gamerank_friend;
		public static int popularityrank_friend;
		public static long song_voucher_utc;
		/// <summary>
		/// Written by GPSManager only when a fix succeeds, so after failures it keeps the last good
		/// values.
		/// </summary>
		public static float latitude;
		public static float longitude;
		public static long message_target_uid;
		
		//////////////
		//ranking info [score][heart][popularity][club]
		public static List<USER_PROFILE> listFriendRanking = new List<USER_PROFILE>();
		public static List<CLUB_PROFILE> listClubRanking = new List<CLUB_PROFILE>();
		public static List<CLUB_PROFILE> listGmClubRanking = new List<CLUB_PROFILE>();
		public static List<USER_PROFILE> listAllPopularityRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE> listAllGameScoreRanking = new List<USER_PROFILE>();
		
		public static List<USER_PROFILE> listInClubPopularityRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE> listInClubMedalRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE> listInClubGameRanking = new List<USER_PROFILE>();
		
		public static List<USER_PROFILE> listCashRanking = new List<USER_PROFILE>();
		
		public static List<USER_PROFILE> listFriendNearbyOtherGender = new List<USER_PROFILE>();
		public static List<USER_PROFILE> listFriendNearbyEqualGender = new List<USER_PROFILE>();
		
		
		public static Dictionary<long, CLUB_PROFILE_DETAIL> dicClubDetailList = new Dictionary<long, CLUB_PROFILE_DETAIL>();
		public static List<long> listClubDetailRef = new List<long>();

		//spirit
		public static List<SPIRIT_CARD_INFO> listSpiritCardInfo = new List<SPIRIT_CARD_INFO>();
		
		public static List<SPIRIT_SKILL_INDEX> listSpiritSkillIndex = new List<SPIRIT_SKILL_INDEX>();
		
		public static List<SPIRIT_STAR_GRADE> listStarGrade = new List<SPIRIT_STAR_GRADE>();
		public static List<SPIRIT_CARD_RESELLING> listCardReselling = new List<SPIRIT_CARD_RESELLING>();

		//Tip
		public static List<ONE_LINE_TIP> listOneLineTip = new List<ONE_LINE_TIP>();
		
		//message
		public static List<POSTBOX_OBJECT> listPostboxList = new List<POSTBOX_OBJECT>();
		
		public static List<CLUB_PROFILE> listClubList = new List<CLUB_PROFILE>();
		public static List<CLUB_PROFILE> listGmClubList = new List<CLUB_PROFILE>();
		public static List<USER_PROFILE> listClubMemberList = new List<USER_PROFILE>();
		public static List<FRIEND_OBJECT> listFriendList = new List<FRIEND_OBJECT>();
		
		//connect
		public static List<CHAT_OBJECT> listChatList = new List<CHAT_OBJECT>();
		public static List<CHATTING_OBJECT> listChattingList = new List<CHATTING_OBJECT>();
		
		//투표-음악 목록
		public static List<VOTE_OBJECT> listVoteList = new List<VOTE_OBJECT>();
		
		//song
		public static List<BUY_SONG> listBuySong = new List<BUY_SONG>();
		public static List<int> listDownSongIdx = new List<int>();
		
		/// <summary>
		/// Level is recomputed from the new total by UtilManager, so setting exp through this
		/// method keeps the two matched; UtilManager.instance must exist before it is called.
		/// </summary>
		public static void SetExp(long _exp)
		{
			exp = _exp;
			level = UtilManager.instance.GetLevelFromExp(exp);
		}
		
		/// <summary>
		/// Same pairing for cash_exp and cash_level, also through UtilManager.
		/// </summary>
		public static void SetCashExp(int _cash_exp)
		{
			cash_exp = _cash_exp;
			cash_level = UtilManager.instance.GetCashLevelFromCashExp(cash_exp);
		}
		
		/// <summary>
		/// Both sorters reorder the same listFriendRanking in place, so the order comes from
		/// whichever one was called last.
		/// </summary>
		public static void SortListFriendGameRanking()
		{
			listFriendRanking.Sort(CompareFriendGame);
		}
		
		/// <summary>
		/// Higher top_game_score comes first, and equal scores fall back to ascending user_uid so
		/// the order is fixed. Example: (800, uid 5), (500, uid 9) and (500, uid 3) sort as 800/5,
		/// 500/3, 500/9.
		/// </summary>
		private static int CompareFriendGame(USER_PROFILE obj1, USER_PROFILE obj2)
		{
			int result = obj2.top_game_score.CompareTo(obj1.top_game_score);
			if(result == 0)
			{
				result = obj1.user_uid.CompareTo(obj2.user_uid);
			}
			return result;
		}
		
		public static void SortListFriendPopularityRanking()
		{
			listFriendRanking.Sort(CompareFriendPopularity);
		}
		
		/// <summary>
		/// Higher popularity comes first, with ties broken by ascending user_uid as in
		/// CompareFriendGame.
		/// </summary>
		private static int CompareFriendPopularity(USER_PROFILE obj1, USER_PROFILE obj2)
		{
			int result = obj2.popularity.CompareTo(obj1.popularity);
			if(result == 0)
			{
				result = obj1.user_uid.CompareTo(obj2.user_uid);
			}
			return result;
		}
	}
};
