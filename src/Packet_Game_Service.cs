using System.Security;
using System.Security.Cryptography;

/* 서버 명령어별로 사용하는 응답 메세지 및 요청 메세지 입니다. */

#region S -> C 서비스 관련------------------------------------

#region OTC Store 관련---------------------------------



// 게임내 경험치 구매
public class StoC_GameExp50ProItemBuy : StoC_Base
{
    /// <summary>
    /// get_exp is the gain from this purchase and result_exp is the new total; result_exp is long
    /// so large totals do not overflow int.
    /// </summary>
    public int get_exp = 0;     // 추가로 얻은 경험치
    public long result_exp = 0; // 결과 경험치
    public int diamond = 0;
}

// 선물함 리스트 가져오기
public class StoC_DailyRewardList : StoC_Base
{
    public int weekno = 0;              // 몇주차 메세지 보내기(주차간 공통 문구 ResourceData/WeekNoticeKind.xml)
    /// <summary>
    /// Each entry is one pipe-separated record, date|itemcode|itemname|itemcount|itemcardimg, so
    /// splitting on '|' should give five fields.
    /// </summary>
    public string[] ItemData;           // 공유 신곡/캐릭터 yyyymmdd|itemcode|itemname|itemcount|itemcardimg
    /// <summary>
    /// Each entry is one pipe-separated record, date|buff text|personal text, so splitting on '|'
    /// should give three fields.
    /// </summary>
    public string[] UserData;           // 개인화 문구 yyyymmdd|버프내용|개인화문구
    /// <summary>
    /// These currency fields are whole balances after the call, not deltas, so the client can
    /// overwrite its local values with them.
    /// </summary>
    public int point = 0;               // 보유 재화량 파악용
    public int diamond = 0;
    public int medal = 0;
    public int notesymbols = 0;
    public int heart = 0;
    public int dailyheart = 0;
}


// 선물함에서 구매하기
public class StoC_DailyRewardBuy : StoC_Base
{
    /// <summary>
    /// Same three-field pipe format as UserData in StoC_DailyRewardList.
    /// </summary>
    public string[] UserData;   // 개인화 문구 yyyymmdd|버프내용|개인화문구
    public int point = 0;       // 보유 재화량 파악용
    public int diamond = 0;
    public int medal = 0;
    public int notesymbols = 0;
    public int heart = 0;
    public int dailyheart = 0;
}

// 쿠폰함에서 코드로 쿠폰 구매하기
public class StoC_CouponInsert : StoC_Base
{
    public int point = 0;       // 보유 재화량 파악용
    public int diamond = 0;
    /// <summary>
    /// Cumulative count of entry tickets; notesymbols_utc, which follows, holds only this month's
    /// share, so it should not exceed this value.
    /// </summary>
    public int notesymbols = 0; // 누적 응모권 개수
    public int notesymbols_utc = 0; // 이달치 받은 응모권 개수
    public int heart = 0;
    public int medal = 0;
    /// <summary>
    /// Held as long, unlike the int currencies, because it stores a time span for the song pass
    /// rather than a count.
    /// </summary>
    public long song_voucher_utc = 0; // 곡 이용권 보유기간
}




#endregion

#region etc Service

#region sdk설정------------------------------------------

/// <summary>
/// Server -> Client : (응답 / 서비스) SDK 채널 설정
/// </summary>
public class StoC_SdkChannelInfo : StoC_Base
{
}

#endregion

#endregion

#endregion

#region 로그 게임------------------------------------------------

/// <summary>
/// Base record for all play and purchase logs; the fields in the SERVER region are filled by the
/// server, so the client leaves them at their defaults.
/// </summary>
public class LOG_Game
{
    #region SERVER 자동 할당
    public string cmd = null;          // 상세 로그 구분
    public int log_id = 0;
    public int log_detail_id = 0;
    public string sns_id = null;
    public int sns_type = 0;
    public int store_type = 0;
    public long user_uid = 0;
    public string connect_ip = null;
    #endregion

    public string log_desc = null;
    public int dbno = 0;
}

#region IAP

/// <summary>
///  기본 결제 경로 반드시 넣을 것
/// </summary>
public class LOG_IAP : LOG_Game
{
    /// <summary>
    /// The IAP record carries count and price as int, so values above int.MaxValue cannot be
    /// represented.
    /// </summary>
    public int item_cnt = 0;    //  item_cnt	결제량
    public int item_price = 0;    //  item_price	결제가격
    public string receive_snsid = null;     //  receive_snsid	구매자본인인증
}

#endregion

#region ItemBuy

public class LOG_ItemBuy : LOG_Game
{
    public int item_code = 0;       // item_code	구매 코드
    public int item_cnt = 0;        // item_cnt		구매 수량
    public int item_price = 0;      // item_price	구매에 든 Diamond
    public string receive_snsid = null;     // receive_snsid	구매자본인인증
}
#endregion

#region ItemLottery

/// <summary>
///  (구) ItemGacha
/// </summary>
public class LOG_ItemLottery : LOG_Game
{
    public int item_type = 0;   // item_type	아이템 종류
    public int item_price = 0;  // item_price	뽑기에 든 Diamond
}
#endregion

#region CharBuy

public class LOG_CharBuy : LOG_Game
{
    public int item_type = 0;   // item_type    구매 캐릭터
    public int item_price = 0;  // item_price  소모 다이아 개수
    public int char_grade = 0;  // char_grade  캐릭터 등급
}
#endregion

#region SongBuy

public class LOG_SongBuy : LOG_Game
{
    public int song_idx = 0;    // song_idx	구매 곡번호
    public int song_price = 0;  // song_price	구매에 든 Diamond
}
#endregion

#region GameItemBuy

public class LOG_GameItemBuy : LOG_Game
{
    /// <summary>
    /// All purchased codes packed into one string; sum_price, which follows, is the total Diamond
    /// spent on all of them.
    /// </summary>
    public string item_arr = null;      //구매 전체 곡번호 행렬
    public int sum_price = 0;           //구매에 든 전체 Diamond
}
#endregion

#region SlotBuy

/// <summary>
///  (구) ItemInvenSlot
/// </summary>
public class LOG_SlotBuy : LOG_Game
{
    public int slot_price = 0;      //구매에 든 Diamond
}
#endregion

#region HeartSend

/// <summary>
///  (구) HeartFriend_Send
/// </summary>
public class LOG_HeartSend : LOG_Game
{
    public int heart_cnt = 0;           //보낸 하트 개수
    public string receiver_snsid = null;    //받는 사람의 SNS_ID
}
#endregion

#region PostReceive

public class LOG_PostReceive : LOG_Game
{
    public int item = 0;            // item	아이템
    public int item_cnt = 0;        // item_cnt		아이템 횟수
    public string sender_snsid = null;  // sender_snsid	보낸 사람의 SNS_ID
}
#endregion

#endregion

#region 로그 데이터 포맷 Description

/// <summary>
/// OS has no initializer, so it defaults to 0 unless it is set before serializing.
/// </summary>
public class DESC_Game
{
    public int OS;  //플랫폼
}

#region GameLoginout

public class DESC_GameLoginout : DESC_Game
{
    public long Exp = 0;          //경험치
    public string MyGoods = null;        // MyGoods	재화
}

#endregion


#region GamePlayStart

public class DESC_GamePlayStart : DESC_Game
{
    public long Exp = 0;              //경험치
    public int CharacterIdx = 0;      //캐릭터	
    public int RemainNoteCnt = 0;     //노트개수
    /// <summary>
    /// Items are packed into one string of digits such as 00100101, one position per item slot,
    /// rather than sent as an array.
    /// </summary>
    public string ItemIdx = null;         //아이템A,B,C 00100101와 같이 묶음 표시
    public string EnterKey = null;        //출입인증
}

#endregion

#region GamePlayEnd

public class DESC_GamePlayEnd : DESC_Game
{
    public int CharacterIdx = 0;    //캐릭터	
    public string arrUserItem = null;   //구매템모아
    public int PlayTime = 0;        //연주시간	
    public int Score = 0;           //성과 score	
    public int Rank = 0;            //등수	
    public int Difficulty = 0;      //난이도	
    public string GetGoods = null;       //득실 획득 재화	
    /// <summary>
    /// A char field with no initializer defaults to '\0', so a Result that is never set still gets
    /// serialized.
    /// </summary>
    public char Result;         //결과	
    public string PlayKey = null;     // PlayEndKey
}

#endregion

#region Iap

public class DESC_Iap : DESC_Game
{
    public string GetItem = null;        // GetItem	구매
    public int GetItemCnt = 0;      // GetItemCnt	개수
    public int PayAmount = 0;       // PayAmount	결제금액
    public string ReceiveSnsId = null;   // ReceiveSnsId	본인인증
    public string MarketTID = null;      // MarketTID(있는 마켓인경우)
}
#endregion
#region Item

public class DESC_Item : DESC_Game
{
    public string GetItem = null;        // GetItem	구매
    public int GetItemCnt = 0;      // GetItemCnt	개수
    public int ItemPrice = 0;       // ItemPrice	아이템 가격
    public string UseGoods = null;       //UseGoods		득실
}
/// <summary>
///  Item보다 하위로
/// </summary>
public class DESC_ItemBuy : DESC_Item
{
    public string GetGoods = null;               // GetGoods		득실
    /// <summary>
    /// Left null when there is no recipient check; the existing comment marks it as present only in
    /// some cases.
    /// </summary>
    public string ReceiveSnsId = null;   //(있는경우) ReceiveSnsId	본인인증
}

public class DESC_EtcBuy : DESC_Item
{
    public string ReceiveSnsId = null;   //(있는경우) ReceiveSnsId	본인인증
}

#endregion


#region ItemLottery


public class DESC_ItemLottery : DESC_Game
{
    public string GetGoods = null;           // GetGoods		득실
    public int GetGoodsCnt = 0;         // GetGoodsCnt	횟수
    public string UseGoods = null;           //UseGoods		사용 재화
}
#endregion

#region CharBuy

public class DESC_CharBuy : DESC_Game
{
    /// <summary>
    /// Stored as a string here, while DESC_GamePlayStart and DESC_GamePlayEnd hold CharacterIdx as
    /// an int.
    /// </summary>
    public string CharacterIdx = null;       //   CharacterIdx	캐릭터 IDX
    public string CharacterSkill = null;     //   캐릭터 스킬        
    public string UseGoods = null;           //UseGoods		득실
}
#endregion

#region SongBuy

public class DESC_SongBuy : DESC_Game
{
    public int SongIdx = 0;         //   SongIdx		곡_Idx
    public string UseGoods = null;           //UseGoods		득실
}
#endregion

#region GameItemBuy

public class DESC_GameItemBuy : DESC_Game
{
    public string GameItemCode = null;       //   ItemCode		아이템 코드
    public string UseGoods = null;           //UseGoods		득실
}
#endregion

#region SlotBuy

/// <summary>
///  (구) ItemInvenSlot
/// </summary>
public class DESC_SlotBuy : DESC_Game
{
    public string SlotNum = null;    //SlotNum	    아이템함 슬롯
    public string UseGoods = null;           //UseGoods		득실
}
#endregion

#region HeartSend

public class DESC_HeartSend : DESC_Game
{
    /// <summary>
    /// Kept as a string, whereas LOG_HeartSend.heart_cnt is an int.
    /// </summary>
    public string HeartCnt = null;           //   HeartCnt		하트 개수
    public string ReceiveSnsId = null;   //   ReceiveSnsId	 받는 사람 본인인증
}
#endregion

#region PostReceive

public class DESC_PostReceive : DESC_Game
{
    public string GetItem = null;    //  GetItem		아이템 IDX
    public int GetItemCnt = 0; //  GetItemCnt		개수
    public string SendSnsId = null;  //  SendSnsId		보낸 사람 본인인증
}
#endregion

#endregion
