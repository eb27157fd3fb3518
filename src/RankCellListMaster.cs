/*
 * Fills a ranking scroll view for one of several list types. ChangeList passes the type to
 * SetListItem, which prepares the matching list in Raldavik.GAME_DATA: it numbers ranks by
 * position, or for nearby lists computes each distance and sorts by it. For most user lists it
 * then pushes the player's own standing to the RankHome top bar. Finally it gives UIScrollView2 a
 * row count and a fill callback, which builds rows from the prefab loaded in Awake. Club lists
 * (types 3 and 4) use club profiles and taller rows, and every other type uses user profiles.
 * NearFriendAddRefresh asks the row of a just-added nearby user to refresh itself.
 */
using System.Globalization;
using UnityEngine;

public class RankCellListMaster : MonoBehaviour
{
	/// <summary>
	/// Only the first instance to run Awake is stored; any later instance leaves this reference
	/// unchanged.
	/// </summary>
	public static RankCellListMaster instance = null;
	/// <summary>
	/// Holds the last list type shown. SetListItem compares it with the requested type to decide
	/// whether to clear existing rows. It starts at 0, so a first request for type 0 does not
	/// clear.
	/// </summary>
	private int ListType;
	public GameObject objScrollView;
	private GameObject objPF;
	
	/// <summary>
	/// Row count for the current list, reset on every SetListItem call. It stays 0 for any type
	/// without a case in the switch.
	/// </summary>
	private int RequestUserNumber;
	
	private RankHome rankHome;
	
	bool FirstSettingYet = true;
	
	void Awake()
	{
		if(instance == null) instance = this;
		
		objPF = Resources.Load("Prefabs/ZR_RankingListSlot") as GameObject;
	}
	
	
	void Start ()
    {
    	// The RankHome is found by object name. SetListItem uses rankHome for types 0, 1 and 5 to
    	// 9, so those types need Start to have run first.
    	rankHome = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
    }
    
    /// <summary>
    /// Orders by ascending distance, with ties broken by descending user_uid. Example: two users
    /// both 1.5 away with uids 10 and 20 give 20.CompareTo(10) = 1, so uid 20 sorts first.
    /// </summary>
    int CompareNearby(Raldavik.USER_PROFILE obj1, Raldavik.USER_PROFILE obj2)
	{
		int ret = 0;
		
		ret = obj1.distance.CompareTo(obj2.distance);
		if( ret == 0 )
			ret = obj2.user_uid.CompareTo(obj1.user_uid);
		
		return ret;
	}
    	
	/// <summary>
	/// Picks the nearby list to search from page and gender. Page NEAR with gender 2, or NEAR_2
	/// with gender 1, searches the other-gender list. The reverse pairings search the equal-gender
	/// list. Since &amp;&amp; binds tighter than ||, each condition groups as two page/gender
	/// pairs.
	/// </summary>
	public void NearFriendAddRefresh()
	{
		if(RankUIManager.instance.pageID == RankUIManager.PageID.NEAR && Raldavik.GAME_DATA.gender == 2 || 
				RankUIManager.instance.pageID == RankUIManager.PageID.NEAR_2 && Raldavik.GAME_DATA.gender == 1)
		{
			int index = -1;
			for(int i=0; i<Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count; i++)
			{
				if(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].user_uid == Raldavik.FLAG.AddFriendUid)
				{
					index = i;
					break;
				}
			}
			
			// Looks up the child whose name is the found index as text. If the uid was not found,
			// the search is for "-1", and nothing happens when no such child exists.
			Transform row = objScrollView.transform.FindChild(index.ToString()); 
			if(row != null)
			{
				row.GetComponent<RankCellList>().SelectedRefresh();
			}
		}
		
		if(RankUIManager.instance.pageID == RankUIManager.PageID.NEAR && Raldavik.GAME_DATA.gender == 1 || 
				RankUIManager.instance.pageID == RankUIManager.PageID.NEAR_2 && Raldavik.GAME_DATA.gender == 2)
		{
			int index = -1;
			for(int i=0; i<Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count; i++)
			{
				if(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].user_uid == Raldavik.FLAG.AddFriendUid)
				{
					index = i;
					break;
				}
			}
			
			Transform row = objScrollView.transform.FindChild(index.ToString()); 
			if(row != null)
			{
				row.GetComponent<RankCellList>().SelectedRefresh();
			}
		}
	}
	
	void SetListItem(int _listType)
	{
		Debug.Log("RankCellListMaster -> SetListItem("+_listType+")");
		
		RequestUserNumber = 0;
		bool bChange = false;

		// Rows are removed only when the type changes. Reloading the same type re-initialises the
		// view without RemoveAll.
		if (ListType != _listType)
			bChange = true;
		
		ListType = _listType;

		switch (ListType)
		{
			// ê²œí•„ë‘ƒì›ì‹˜
			case 0:
				// Cleared first so the top bar is not switched on when the player is missing from
				// the list. TopBarSetting is still called, with rank 0.
				Raldavik.GAME_DATA.gamerank_friend = 0;
				RequestUserNumber = Raldavik.GAME_DATA.listFriendRanking.Count;
				// Sorting happens before numbering, so rank is the sorted position plus one.
				// Example: the player at index 2 after sorting gets rank 3, and gamerank_friend
				// becomes 3.
				Raldavik.GAME_DATA.SortListFriendGameRanking();
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listFriendRanking[i].rank = 1 + i;
					
					if (Raldavik.GAME_DATA.listFriendRanking[i].user_uid == Raldavik.ACCOUNT_DATA.user_uid)
					{
						Raldavik.GAME_DATA.gamerank_friend = 1 + i;
						Raldavik.GAME_DATA.gamescore = Raldavik.GAME_DATA.listFriendRanking[i].top_game_score;
					}
				}
				
				Debug.Log("--------------- TOP BAR -------------> GAME_DATA.gamerank_friend:"+Raldavik.GAME_DATA.gamerank_friend+" GAME_DATA.gamescore:"+Raldavik.GAME_DATA.gamescore);
				
				// Types 0, 5 and 8 pass the game score as the third TopBarSetting argument with
				// TopBarOn(0). Types 1, 6 and 9 pass popularity as the fifth argument with
				// TopBarOn(2). Type 7 passes medaldonation as the fourth argument with
				// TopBarOn(1).
				if(Raldavik.GAME_DATA.gamerank_friend > 0)
				{
					rankHome.TopBarOn(0);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.gamerank_friend, Raldavik.GAME_DATA.gamescore, 0, 0);
				
				break;
			
			// ì–´ê¹¨íˆê¹¨ì›ì‹œ
			case 1:
				Raldavik.GAME_DATA.popularityrank_friend = 0;
				RequestUserNumber = Raldavik.GAME_DATA.listFriendRanking.Count;
				Raldavik.GAME_DATA.SortListFriendPopularityRanking();
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listFriendRanking[i].rank = 1 + i;
					
					if (Raldavik.GAME_DATA.listFriendRanking[i].user_uid == Raldavik.ACCOUNT_DATA.user_uid)
					{	
						Raldavik.GAME_DATA.popularityrank_friend = 1 + i;
						Raldavik.GAME_DATA.popularity = Raldavik.GAME_DATA.listFriendRanking[i].popularity;
					}
				}
				
				Debug.Log("--------------- TOP BAR -------------> GAME_DATA.popularityrank_friend:"+Raldavik.GAME_DATA.popularityrank_friend+" GAME_DATA.popularity:"+Raldavik.GAME_DATA.popularity);
				
				if(Raldavik.GAME_DATA.popularityrank_friend > 0)
				{
					rankHome.TopBarOn(2);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.popularityrank_friend, 0, 0, Raldavik.GAME_DATA.popularity);
				
				break;
				
			// ì€ë°€í•œê³³ì›ì‹œ
			case 2:
				// For type 2, gender 2 reads the other-gender list and any other gender reads the
				// equal-gender list. The fill callback below makes the matching choice for genders
				// 1 and 2.
				if (Raldavik.GAME_DATA.gender == 2)
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count;
					
					for (int i = 0; i < RequestUserNumber; i++)
					{
						// Invariant culture means a string such as "37.5" parses with a dot on any
						// device locale. A malformed string makes float.Parse throw a
						// FormatException.
						float GPS_Lat1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].latitude, CultureInfo.InvariantCulture);
						float GPS_Lng1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].distance = GPSManager.instance.GetDistanceFromMe(GPS_Lat1, GPS_Lng1);
					}
					
					// Distances are written before the sort because CompareNearby orders by them.
					Raldavik.GAME_DATA.listFriendNearbyOtherGender.Sort(CompareNearby);
					
				}
				else
				{
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count;
					
					for (int i = 0; i < RequestUserNumber; i++)
					{
						float GPS_Lat1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].latitude, CultureInfo.InvariantCulture);
						float GPS_Lng1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].distance = GPSManager.instance.GetDistanceFromMe(GPS_Lat1, GPS_Lng1);
					}
					
					Raldavik.GAME_DATA.listFriendNearbyEqualGender.Sort(CompareNearby);
					
				}
				
				break;
			
			// ì†Œë…€ì›ì‹œ
			case 11:		
				
				// Type 11 swaps the pairing used by type 2: gender 1 reads the other-gender list
				// and any other gender reads the equal-gender list.
				if(Raldavik.GAME_DATA.gender == 1)
				{
					Debug.Log("ì†Œë…€ì›ì‹œ -> 'ì´ì„±'. (Girl-Other)");
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyOtherGender.Count;
					
					for (int i = 0; i < RequestUserNumber; i++)
					{
						float GPS_Lat1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].latitude, CultureInfo.InvariantCulture);
						float GPS_Lng1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyOtherGender[i].distance = GPSManager.instance.GetDistanceFromMe(GPS_Lat1, GPS_Lng1);
					}
					
					Raldavik.GAME_DATA.listFriendNearbyOtherGender.Sort(CompareNearby);
					
				}
				else
				{
					Debug.Log("ì†Œë…€ì›ì‹œ -> 'ë™ì„±'. (Girl-Equal)");
					RequestUserNumber = Raldavik.GAME_DATA.listFriendNearbyEqualGender.Count;
					
					for (int i = 0; i < RequestUserNumber; i++)
					{
						float GPS_Lat1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].latitude, CultureInfo.InvariantCulture);
						float GPS_Lng1 = float.Parse(Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].longitude, CultureInfo.InvariantCulture);
						Raldavik.GAME_DATA.listFriendNearbyEqualGender[i].distance = GPSManager.instance.GetDistanceFromMe(GPS_Lat1, GPS_Lng1);
					}
					
					Raldavik.GAME_DATA.listFriendNearbyEqualGender.Sort(CompareNearby);
				}
				
				break;
			
			// ëŒí•˜ëŒí•˜ì›ì‹œ
			case 3:
				// Club lists are numbered in their stored order with no sort here, and they do not
				// touch the top bar.
				RequestUserNumber = Raldavik.GAME_DATA.listGmClubRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listGmClubRanking[i].rank = 1 + i;
				}
				
				break;
				
			// ê¸¸ë“œì›ì‹œ
			case 4:	
				RequestUserNumber = Raldavik.GAME_DATA.listClubRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listClubRanking[i].rank = 1 + i;
				}
				
				break;
				
			// ê¸¸ë“œ ê²œí•„ë‘ƒì›ì‹œ
			case 5:
				// The in-club and world lists are also numbered in stored order. The player's rank
				// for the top bar comes from GAME_DATA fields such as gamerank_inclub, not from
				// this loop.
				RequestUserNumber = Raldavik.GAME_DATA.listInClubGameRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listInClubGameRanking[i].rank = 1 + i;
				}
				
				if(Raldavik.GAME_DATA.gamerank_inclub > 0)
				{
					rankHome.TopBarOn(0);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.gamerank_inclub, Raldavik.GAME_DATA.gamescore, 0, 0);
				
				break;
				
			// ê¸¸ë“œ ì–´ê¹¨íˆê¹¨ì›ì‹œ
			case 6:
				RequestUserNumber = Raldavik.GAME_DATA.listInClubPopularityRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listInClubPopularityRanking[i].rank = 1 + i;
				}
				
				if(Raldavik.GAME_DATA.popularityrank_inclub > 0)
				{
					rankHome.TopBarOn(2);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.popularityrank_inclub, 0, 0, Raldavik.GAME_DATA.popularity);
				
				break;
			
			// ê¸¸ë“œ ê³µí—Œì™•ì›ì‹œ
			case 7:
				RequestUserNumber = Raldavik.GAME_DATA.listInClubMedalRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listInClubMedalRanking[i].rank = 1 + i;
				}
				
				if(Raldavik.GAME_DATA.medalrank_inclub > 0)
				{
					rankHome.TopBarOn(1);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.medalrank_inclub, 0, Raldavik.GAME_DATA.medaldonation, 0);
					
				break;
			
			// ì›”ë“œ ê²œí•„ë‘ƒ ìœ ì €ì›ì‹œ
			case 8:
				// The log line inside this loop writes once per entry, so large world lists
				// produce one message per row.
				RequestUserNumber = Raldavik.GAME_DATA.listAllGameScoreRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listAllGameScoreRanking[i].rank = 1 + i;
					
					Debug.Log("[a]exp :"+Raldavik.GAME_DATA.listAllGameScoreRanking[i].game_exp );
					
				}
				
				if(Raldavik.GAME_DATA.gamerank > 0)
				{
					rankHome.TopBarOn(0);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.gamerank, Raldavik.GAME_DATA.gamescore, 0, 0);
				
				break;
			
			// ì›”ë“œ ì–´ê¹¨íˆê¹¨ ìœ ì €ì›ì‹œ
			case 9:
				RequestUserNumber = Raldavik.GAME_DATA.listAllPopularityRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listAllPopularityRanking[i].rank = 1 + i;
				}
				
				if(Raldavik.GAME_DATA.popularityrank > 0)
				{
					rankHome.TopBarOn(2);
				}
				rankHome.TopBarSetting(UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp), Raldavik.GAME_DATA.popularityrank, 0, 0, Raldavik.GAME_DATA.popularity);
				
				break;
				
			// ê°œì¸ ê³¨ë“œì›ì‹œ
			case 10:
				// Type 10 only numbers its list and does not update the top bar.
				RequestUserNumber = Raldavik.GAME_DATA.listCashRanking.Count;
				for (int i = 0; i < RequestUserNumber; i++)
				{
					Raldavik.GAME_DATA.listCashRanking[i].rank = 1 + i;
				}
				
				break;
		}
		
		Debug.Log("RankCellListMaster -> ChangeList() -> [ListType:"+ListType+"] RequestUserNumber : "+RequestUserNumber);
		
		UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();
		if (bChange)
			scrollView.RemoveAll();
		
		// The lambdas below capture this local count but read the ListType field at call time. The
		// index check skips any index outside 0 to count-1.
		int count = RequestUserNumber;
		if( ListType == 3 || ListType == 4 )		// GUILD: 3 or 4
		{
			// Club rows are 230 high, and user rows below are 168 high.
			scrollView.cellHeight = 230;
			scrollView.Init(count, (item, index) => {
				RankCellList cellData = item.Target.GetComponent<RankCellList>();
        		if( 0 <= index && index < count )
        		{
        			Raldavik.CLUB_PROFILE data = null;
        			// Only types 3 and 4 reach this switch, so data is always set before
        			// SetDataClubProfile.
        			switch (ListType)
					{
        			case 3:	data = Raldavik.GAME_DATA.listGmClubRanking[index]; break;
					case 4: data = Raldavik.GAME_DATA.listClubRanking[index]; break;
        			}
			    	
			    	cellData.SetDataClubProfile(data,ListType);
			    }
			}, objPF);
		}
		else						// USER: 0~2, 5~11
		{
			scrollView.cellHeight = 168;
			scrollView.Init(count, (item, index) => {
				RankCellList cellData = item.Target.GetComponent<RankCellList>();
        		if( 0 <= index && index < count )
        		{
        			Raldavik.USER_PROFILE data = null;
        			// Types 0 and 1 both read listFriendRanking. What differs is the order and
        			// rank numbers SetListItem gave it before Init.
        			switch (ListType)
					{
        			case 0: data = Raldavik.GAME_DATA.listFriendRanking[index]; break;
					case 1: data = Raldavik.GAME_DATA.listFriendRanking[index]; break;
					case 2:
						if(Raldavik.GAME_DATA.gender == 1)
						{
							data = Raldavik.GAME_DATA.listFriendNearbyEqualGender[index];
						}
						else
						{
							data = Raldavik.GAME_DATA.listFriendNearbyOtherGender[index]; 
						}
						break;
		        	case 11:
						if(Raldavik.GAME_DATA.gender == 2)
						{
							Debug.Log("ì†Œë…€ì›ì‹œ -> 'ë™ì„±'. (GirlTab-Equal)");
							data = Raldavik.GAME_DATA.listFriendNearbyEqualGender[index]; 
						}
						else
						{
							Debug.Log("ì†Œë…€ì›ì‹œ -> 'ì´ì„±'. (GirlTab-Other)");
							data = Raldavik.GAME_DATA.listFriendNearbyOtherGender[index]; 
						}
						break;
					case 5: data = Raldavik.GAME_DATA.listInClubGameRanking[index]; break;
					case 6: data = Raldavik.GAME_DATA.listInClubPopularityRanking[index]; break;
					case 7: data = Raldavik.GAME_DATA.listInClubMedalRanking[index]; break;
					case 8: data = Raldavik.GAME_DATA.listAllGameScoreRanking[index]; break;
					case 9: data = Raldavik.GAME_DATA.listAllPopularityRanking[index]; break;
					case 10: data = Raldavik.GAME_DATA.listCashRanking[index]; break;
        			}
			    	
					cellData.SetDataUserProfile(data,ListType);
			    }
			}, objPF);
		}
		
		// The position is reset after Init so the view starts at the top of the newly filled list.
		scrollView.ResetPosition();
	}
	
	/// <summary>
	/// Copies RankHome's list type into ListType once, guarded by the flag. Because SetListItem
	/// compares against ListType, this decides whether the next change clears rows.
	/// </summary>
	void FirstSetting()
	{
		if (FirstSettingYet)
		{
			RankHome home = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
			
			ListType = home.ListType;
			
			FirstSettingYet = false;
		}
	}
	
	/// <summary>
	/// The public entry point; all preparation and filling happen in SetListItem.
	/// </summary>
	public void ChangeList(int _listType)
	{
		SetListItem(_listType);
	}
	
	/// <summary>
	/// Only logs; no rows are removed here.
	/// </summary>
	public void ClearList()
	{
		Debug.Log("RankCellListMaster -> ClearList()");
	}
}
