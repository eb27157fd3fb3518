/*
 * Field-only classes with no methods: server replies and data files are read into them, and the
 * screens and RaldavikServer read their fields. Several repeat the same player fields (uid,
 * nickname, photo, gender, birth, areano, constellation, cash_exp) in different sets. USER_PROFILE
 * is the form nested in CLUB_PROFILE_DETAIL. USER_PROFILE_DETAIL is what the profile page shows.
 * FRIEND_OBJECT and CHAT_OBJECT carry smaller sets for friend and chat entries.
 */
using UnityEngine;

namespace Raldavik
{
	// Data objects read from the server's JSON list entries and the data files. Field names are the JSON keys.

	public class NET_MSG
	{
		public int error_code;
		public string message;
	}

	public class USER_PROFILE
	{
		public long user_uid;
		public string nickname;
		public string photo;
		public string club_photo;
		public string blood_type;
		public string latitude;
		public string longitude;
		public int gender;
		public int birth;
		public int areano;
		public int constellation;
		public int popularity;
		public int allPopularity;
		public int myPopularity;
		public int medal;
		public int rank;
		public int cash_exp;
		public int game_weekno;
		public int popularity_weekno;
		public long game_exp;
		public long gamescore;
		public long mygamescore;
		public long top_game_score;
		public long club_id;
		public float distance;
	}

	/// <summary>
	/// ProfileScript reads this from GAME_DATA.dicUserDetailList, where it is looked up by user
	/// uid.
	/// </summary>
	public class USER_PROFILE_DETAIL
	{
		public long user_uid;
		public string nickname;
		/// <summary>
		/// Name handed to PhotoManager.GetPhoto for the profile picture; ProfileScript reads none
		/// of photo2 to photo4.
		/// </summary>
		public string photo;
		public string photo2;
		public string photo3;
		public string photo4;
		public int photo_slot_count;
		/// <summary>
		/// Turned into the shown age by UtilManager.GetAgeFromBirth.
		/// </summary>
		public int birth;
		/// <summary>
		/// Chooses the default photo that PhotoManager supplies before the real photo is requested.
		/// </summary>
		public int gender;
		/// <summary>
		/// Index into ResourceManager.listStrLocation; a value outside 1 to the list's count leaves
		/// the area label empty.
		/// </summary>
		public int areano;
		public string blood_type;
		/// <summary>
		/// Index into ResourceManager.listStrConstellation, read the same way as areano.
		/// </summary>
		public int constellation;
		public int popularity;
		/// <summary>
		/// Raw experience; the page shows the level UtilManager derives from it.
		/// </summary>
		public long exp;
		/// <summary>
		/// Converted to the VIP icon's level by UtilManager.GetCashLevelFromCashExp.
		/// </summary>
		public int cash_exp;
		public int gamerank;
		public int popularityrank;
		public long club_id;
		public string clubname;
		public int clubrank;
		public int myclub_rank;
		public int clubmedal;
		public string introduction;
		public long refresh_time;	// client UTC after which the profile is asked for again
	}

	public class FRIEND_OBJECT
	{
		public long user_uid;
		public long club_id;
		public long game_exp;
		public string nickname;
		public string photo;
		public string club_photo;
		public string blood_type;
		public string latitude;
		public string longitude;
		public int gender;
		public int birth;
		public int areano;
		public int constellation;
		public int cash_exp;
	}

	public class CLUB_PROFILE
	{
		public long club_id;
		public string clubname;
		public string club_photo;
		public int medal;
		public int member_count;
		public int club_join_type;	// 0: join at once, otherwise by approval
		public int rank;
	}

	public class CLUB_PROFILE_DETAIL
	{
		public long club_id;
		public string clubname;
		public string club_photo;
		public string introduction;
		public int member_count;
		public int club_join_type;
		public string new_notice;
		public string new_board;
		public int medal;
		public int club_rank;
		public int myclub_rank;
		public USER_PROFILE master_user;
		public USER_PROFILE game_1st_user;
		public USER_PROFILE medal_1st_user;
		public USER_PROFILE popularity_1st_user;
		public USER_PROFILE popularity_2nd_user;
		/// <summary>
		/// Starts as an empty array rather than null.
		/// </summary>
		public USER_PROFILE[] new_member = new USER_PROFILE[0];
	}

	public class MUSIC_OBJECT
	{
		public int Index;
		public string Title;
		public string Singer;
		public int Date;		// yyyyMMdd
		/// <summary>
		/// RaldavikServer.RequestLogSongBuy logs this as the song's price when the song is in
		/// GAME_DATA.dicMusicList.
		/// </summary>
		public int Cost;
		public int Season;
		public int Round;
		public int Normal;
		public long Clubid;
		public int buyID;
		public int myPlayRank;
		public int myScore;
		public bool isSelected;
		public bool isDownloaded;
	}

	public class BUY_SONG
	{
		public int song_idx;
		public int song_buyid;
	}

	public class PLAYRANK_DATA
	{
		public int song_idx;
		public int song_rank;
		public int song_score;
	}

	public class CHAT_OBJECT
	{
		public long user_uid;
		public long club_id;
		public long game_exp;
		public long add_utc;
		public string nickname;
		public string photo;
		public string club_photo;
		public int gender;
		public int cash_exp;
		public bool isNew;
	}

	public class CHATTING_OBJECT
	{
		public int sender_type;		// 0: mine, 1: the other's
		public string chatmessage;
		public long date_send_utc;
	}

	public class CHAT_CONTENTS_OBJECT
	{
		public string chatmessage;
		public long date_send_utc;
	}

	public class POSTBOX_OBJECT
	{
		public long post_id;
		public long sender_uid;
		public string sender_nickname;
		public int post_type;
		public int post_cnt;
		public long send_utc;
	}

	public class POPUP_NOTICE
	{
		public string content;
	}

	public class POPUP_EVENT
	{
		public string image;
		public string url;
		public string content;
	}

	public class SHOP_ITEM
	{
		/// <summary>
		/// RaldavikServer.FindShopItem looks items up by this code across every loaded category.
		/// </summary>
		public int item_code;
		public string item_name;
		/// <summary>
		/// Logged as the price of purchases; an item found in no loaded category is logged at 0.
		/// </summary>
		public int item_price;
		public int item_cate;
		public int price_type;
	}

	public class VOUCHER_OBJECT
	{
		public int item_code;
		public int item_count;
	}

	public class SPIRIT_CARD
	{
		/// <summary>
		/// Sent as card_idx by the card delete and main-card requests.
		/// </summary>
		public long card_idx;
		/// <summary>
		/// RequestLogCharacterBuy logs card_id as the item type and grade as the character grade.
		/// </summary>
		public int card_id;
		public int grade;
		public int star;
		public int main_card;		// 1: the main card
		public long exp;
		/// <summary>
		/// The three skill and point pairs are logged as text in the form skill:point, in this
		/// order.
		/// </summary>
		public int skill1;
		public int skill1_point;
		public int skill2;
		public int skill2_point;
		public int skill3;
		public int skill3_point;
	}

	public class VOTE_OBJECT
	{
		public int singer_idx;
		public int vote_count;
	}

	public class VOTE_SINGER_INFO
	{
		public int singer_idx;
		public string singer_name;
		public string photo;
	}

	public class DAILY_REWARD_ITEM
	{
		public int date;		// yyyyMMdd
		public int item_code;
		public string item_name;
		public int item_count;
		public string item_cardimg;
	}

	public class DAILY_REWARD_CHECK
	{
		public int date;		// yyyyMMdd
		public string buff;
		public string message;
	}

	// Named by GAME_DATA's lists; no file reads their fields.
	public class ITEM_OBJECT
	{
	}

	public class ONE_LINE_TIP
	{
	}

	public class SPIRIT_CARD_INFO
	{
	}

	public class SPIRIT_CARD_RESELLING
	{
	}

	public class SPIRIT_SKILL_INDEX
	{
	}

	public class SPIRIT_STAR_GRADE
	{
	}
}
