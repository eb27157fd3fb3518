/*
 * Fills one row of a scrolling ranking or club list from a user or club profile, and turns taps on
 * that row into profile views, club entries, friend requests, hearts and messages.
 * SetDataUserProfile or SetDataClubProfile must run first. They store the list mode, hide every
 * layout through clear, show the single layout the mode needs, and record the uid, club id and
 * nickname that the button handlers read later. User layouts show rank, a gold/silver/bronze line
 * sprite for ranks 1 to 3, VIP level, an age/blood/constellation/distance line, level and a
 * gender-tinted photo frame. Confirmations go through PopupManager callbacks before any
 * NetworkManager request is sent.
 */
using System.Globalization;
using Raldavik;
using UnityEngine;

/// <summary>
/// The row's only state is the list mode and the ids captured by the last SetData call, so every
/// handler acts on whatever content was bound most recently.
/// </summary>
public class RankCellList : cUIScrollListBase {
    [SerializeField]
    public UILabel label;

    /// <summary>
    /// Chooses the layout in SetDataUserProfile and the branch in Button_User and SelectedRefresh.
    /// Value 11 is handled together with 2, and modes 3 and 4 make Button_User enter a club instead
    /// of opening a profile.
    /// </summary>
    private int ListType = 0; //0 : 기본(전체글로벌,친구), 1:하트순위, 2:클럽랭킹, 3:클럽검색, 4:클럽추천, 5:클럽미팅-클럽원, 6:하트 순위-세계, 7:클럽 메달-직위명단, 8:클럽메달(우리 도시,클럽) 9. 미팅화면 하트순위 10. 미팅상세화면 클럽원 리스트

    /// <summary>
    /// Holds a user uid after SetDataUserProfile but a club id after SetDataClubProfile; zero means
    /// nothing is bound, and ClickHeart refuses to act on it.
    /// </summary>
    private long Link_Uid = 0;
    /// <summary>
    /// Written only in the mode 2/11 branch of SetDataUserProfile; Button_UserClub treats 0 as no
    /// club and does nothing.
    /// </summary>
    private long Link_ClubId = 0;
    /// <summary>
    /// Nickname inserted into the friend and heart confirmation messages; SetDataClubProfile does
    /// not change it.
    /// </summary>
    private string Link_Name = string.Empty;

    /// <summary>
    /// Fields without a prefix belong to layout Type[0]; the T2, T3, T4, T5 and T6 groups belong to
    /// Type[1] through Type[5].
    /// </summary>
    [SerializeField]
    public UILabel Label_Rank;
    public UISprite Label_LinePannel;
    public UILabel Label_UserName;
    public UILabel Label_UserInfo;
    public UILabel Label_UserLevel;
    public UILabel Label_Score;
    public UITexture Texture_UserPhoto;
    /// <summary>
    /// Its default and hover colours are replaced by the gender tint when a user is bound.
    /// </summary>
    public UIButton Button_SexCover;
    public VipIconScript vip;

    public UILabel T2_Label_Rank;
    public UISprite T2_Label_LinePannel;
    public UILabel T2_Label_UserName;
    public UILabel T2_Label_UserInfo;
    public UILabel T2_Label_UserLevel;
    public UILabel T2_Label_Heart;
    public UITexture T2_Texture_UserPhoto;
    public UIButton T2_Button_SexCover;
    public VipIconScript vip_2;

    /// <summary>
    /// The T3 layout has friend add/delete buttons instead of rank and score, and a club photo
    /// beside the user photo.
    /// </summary>
    public UILabel T3_Label_UserName;
    public UISprite T3_Label_LinePannel;
    public UILabel T3_Label_UserInfo;
    public UILabel T3_Label_UserLevel;
    public UITexture T3_Texture_UserPhoto;
    public UITexture T3_Texture_ClubPhoto;
    public UIButton T3_Button_SexCover;
    public GameObject T3_Button_FriendAdd;
    public GameObject T3_Button_FriendDelete;
    public VipIconScript vip_3;

    /// <summary>
    /// The T4 layout is the only one used for clubs: name, rank and medal count plus club photo.
    /// </summary>
    public UILabel T4_Label_UserRank;
    public UILabel T4_Label_UserName;
    public UILabel T4_Label_UserMedal;
    public UITexture T4_Texture_UserPhoto;

    public UILabel T5_Label_Rank;
    public UISprite T5_Label_LinePannel;
    public UILabel T5_Label_UserName;
    public UILabel T5_Label_UserInfo;
    public UILabel T5_Label_UserLevel;
    public UILabel T5_Label_Medal;
    public UITexture T5_Texture_UserPhoto;
    public UIButton T5_Button_SexCover;
    public VipIconScript vip_5;

    /// <summary>
    /// The T6 layout carries two VIP icons, both given the same level.
    /// </summary>
    public UILabel T6_Label_Rank;
    public UISprite T6_Label_LinePannel;
    public UILabel T6_Label_UserName;
    public UILabel T6_Label_UserInfo;
    public UILabel T6_Label_UserLevel;
    public UITexture T6_Texture_UserPhoto;
    public UIButton T6_Button_SexCover;
    public VipIconScript vip_6;
    public VipIconScript vip_6_2;

    /// <summary>
    /// Gender tints for the photo frame buttons, filled in Awake; new Color() is all zero,
    /// transparent black, until then.
    /// </summary>
    private Color Color_Boy = new Color();
    private Color Color_Girl = new Color();

    /// <summary>
    /// Six layout roots. clear hides them all and each SetData call reactivates at most one. Every
    /// slot must be assigned, because clear dereferences each element.
    /// </summary>
    public GameObject[] Type = new GameObject[6];

    /// <summary>
    /// Sets the tints before any row is populated, so SetDataUserProfile can apply them: gender 1
    /// gets a light blue, gender 2 a pink.
    /// </summary>
    void Awake() {
        Color_Boy.a = 1.0f;
        Color_Boy.r = 0.145f;
        Color_Boy.g = 0.647f;
        Color_Boy.b = 1.0f;

        Color_Girl.a = 1.0f;
        Color_Girl.r = 1.0f;
        Color_Girl.g = 0.145f;
        Color_Girl.b = 0.9411f;
    }

    /// <summary>
    /// Runs at the start of each SetData call, so a row switching between modes never shows two
    /// layouts at once.
    /// </summary>
    void clear() {
        for (int i = 0; i < Type.Length; i++) {
            Type[i].SetActive(false);
        }
    }

    void ReSetting() {

    }

    /// <summary>
    /// Re-syncs the friend add/delete buttons with GAME_DATA.friend_uid for modes 2 and 11, so it
    /// can be called after the friend list changes. Other modes have no such buttons and the call
    /// does nothing.
    /// </summary>
    public void SelectedRefresh() {
        if (ListType == 2 || ListType == 11) {
            if (Raldavik.GAME_DATA.friend_uid.Contains(Link_Uid)) {
                T3_Button_FriendAdd.SetActive(false);
                T3_Button_FriendDelete.SetActive(true);
            }
            else {
                T3_Button_FriendAdd.SetActive(true);
                T3_Button_FriendDelete.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Binds a club row. Link_Uid receives the club id, which Button_User passes to EnterClub in
    /// modes 3 and 4.
    /// </summary>
    public void SetDataClubProfile(Raldavik.CLUB_PROFILE item, int _lt) {

        this.ListType = _lt;
        this.clear();

        // Link_Name and Link_ClubId are left as they were before this call.
        Link_Uid = item.club_id;

        // Clubs always use Type[3] whatever _lt is; _lt is still stored so Button_User can branch
        // on it.
        Type[3].SetActive(true);
        this.ReSetting();

        T4_Label_UserName.text = item.clubname;
        // Rank and medal use plain {0}, so rank 7 shows as 7, unlike the zero-padded user rows.
        T4_Label_UserRank.text = string.Format("{0}", item.rank);
        T4_Label_UserMedal.text = string.Format("{0}", item.medal);

        // The default club image is assigned first so the texture never keeps the previous row's
        // photo; GetPhoto then receives the texture to fill from club_photo.
        T4_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
        PhotoManager.instance.GetPhoto(item.club_photo, T4_Texture_UserPhoto, (int)PhotoManager.TYPE.CLUB);
    }

    /// <summary>
    /// Binds a user row, and the mode picks the layout. Modes 0, 5 and 8 use Type[0] with top
    /// score; 1, 6 and 9 use Type[1] with popularity; 2 and 11 use Type[2] with friend buttons and
    /// club photo; 7 uses Type[4] with medals; 10 uses Type[5]. Any other mode leaves every layout
    /// hidden. item.constellation must be 1 or more, because it is used minus one as a list index.
    /// </summary>
    public void SetDataUserProfile(Raldavik.USER_PROFILE item, int _lt) {

        this.ListType = _lt;
        // ListType is written before clear, so it reflects the new mode even when no branch below
        // matches.
        this.clear();

        Link_Uid = item.user_uid;
        Link_Name = item.nickname;

        if (this.ListType == 0) {

            Type[0].SetActive(true);
            this.ReSetting();

            // Ranks 1 to 3 get the gold, silver and bronze line sprites; every other value,
            // including 0 or negatives, gets the plain line.
            switch (item.rank) {
                case 1: Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: Label_LinePannel.spriteName = "rankline1"; break;
            }
            
            // The VIP icon level comes from cash experience, not from the game level shown further
            // down.
            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            // {0:00} pads to two digits: rank 7 becomes 07, and rank 123 stays 123.
            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;

            // latitude and longitude arrive as dot-decimal strings whatever the device culture;
            // float.Parse throws on empty or malformed text, which aborts the rest of this row.
            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            // Distances above 9999 are capped at 9999. From 1000 upward they are rounded up to a
            // whole number, so 1234.2 becomes 1235 and prints without a decimal.
            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            // A fractional part under 0.1 prints as a whole number (5.05 gives 5Km); otherwise it
            // prints one decimal (12.34 gives 12.3Km). {0:0.0} rounds, so 9.97 shows as 10.0Km.
            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            // The info line is age, blood type, constellation name and distance, separated by
            // spaces. The constellation list is zero-based, so constellation 1 maps to its first
            // entry.
            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);

            // Only genders 1 and 2 retint the frame; any other value leaves the button colours as
            // they were before this call.
            if (item.gender == 1) {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }

            // The gender default is set before GetPhoto, so the texture never keeps the previous
            // row's photo when no profile image is applied.
            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 1) {

            // Heart-ranking layout: the same steps as mode 0 on the T2 widgets, with popularity in
            // place of top score.
            Type[1].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: T2_Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: T2_Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: T2_Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: T2_Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;

            // Coordinates are parsed with the invariant culture here too; an unparsable value
            // throws and leaves the remaining T2 fields unset.
            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);

            if (item.gender == 1) {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }

            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if(this.ListType == 2 || this.ListType == 11) {
            // Club member layout. Link_ClubId is stored only here, which is what enables
            // Button_UserClub for this row.
            Type[2].SetActive(true);
            Link_ClubId = item.club_id;
            this.ReSetting();

            vip_3.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T3_Label_UserName.text = item.nickname;

            // The friend buttons follow whether item.user_uid is in the local friend list, the
            // same rule as SelectedRefresh; exactly one of the two is active.
            if (Raldavik.GAME_DATA.friend_uid.Contains(item.user_uid)) {
                T3_Button_FriendAdd.SetActive(false);
                T3_Button_FriendDelete.SetActive(true);
            }
            else {
                T3_Button_FriendAdd.SetActive(true);
                T3_Button_FriendDelete.SetActive(false);
            }

            // The distance arrives precomputed in item.distance instead of coming from
            // coordinates, so this branch parses no latitude or longitude; the same cap and
            // formatting follow.
            float fDist = item.distance;

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);


            T3_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T3_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));

            if (item.gender == 1) {
                T3_Button_SexCover.defaultColor = Color_Boy;
                T3_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T3_Button_SexCover.defaultColor = Color_Girl;
                T3_Button_SexCover.hover = Color_Girl;
            }

            T3_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T3_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);

            // The club photo gets the default club image first and is then passed to GetPhoto with
            // the CLUB type, independently of the user photo.
            T3_Texture_ClubPhoto.mainTexture = PhotoManager.instance.GetDefaultClubPhoto();
            PhotoManager.instance.GetPhoto(item.club_photo, T3_Texture_ClubPhoto, (int)PhotoManager.TYPE.CLUB);

        }
        else if (this.ListType == 5) {
            
            // Mode 5 runs the same Type[0] steps and fields as mode 0.
            Type[0].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);

            if (item.gender == 1) {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }

            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 6) {

            // Mode 6 repeats the mode 1 heart layout on Type[1].
            Type[1].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: T2_Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: T2_Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: T2_Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: T2_Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);

            if (item.gender == 1) {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }

            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 7) {

            // Medal layout on Type[4]: the steps match mode 0, but the last label shows item.medal
            // instead of a score.
            Type[4].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: T5_Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: T5_Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: T5_Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: T5_Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip_5.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T5_Label_Rank.text = string.Format("{0:00}", item.rank);
            T5_Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            T5_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T5_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T5_Label_Medal.text = string.Format("{0}", item.medal);
            

            if (item.gender == 1) {
                T5_Button_SexCover.defaultColor = Color_Boy;
                T5_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T5_Button_SexCover.defaultColor = Color_Girl;
                T5_Button_SexCover.hover = Color_Girl;
            }

            T5_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T5_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 8) {

            // Mode 8 repeats mode 0 on Type[0].
            Type[0].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            Label_Rank.text = string.Format("{0:00}", item.rank);
            Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            Label_Score.text = string.Format("{0}", item.top_game_score);

            if (item.gender == 1) {
                Button_SexCover.defaultColor = Color_Boy;
                Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                Button_SexCover.defaultColor = Color_Girl;
                Button_SexCover.hover = Color_Girl;
            }

            Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 9) {

            // Mode 9 repeats mode 1 on Type[1].
            Type[1].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: T2_Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: T2_Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: T2_Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: T2_Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T2_Label_Rank.text = string.Format("{0:00}", item.rank);
            T2_Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            T2_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T2_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));
            T2_Label_Heart.text = string.Format("{0}", item.popularity);

            if (item.gender == 1) {
                T2_Button_SexCover.defaultColor = Color_Boy;
                T2_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T2_Button_SexCover.defaultColor = Color_Girl;
                T2_Button_SexCover.hover = Color_Girl;
            }

            T2_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T2_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
        else if (this.ListType == 10) {
            // The Type[5] layout has no score, heart or medal label; its two VIP icons receive the
            // same computed level.
            Type[5].SetActive(true);
            this.ReSetting();

            switch (item.rank) {
                case 1: T6_Label_LinePannel.spriteName = "rankline_gold"; break;
                case 2: T6_Label_LinePannel.spriteName = "rankline_silver"; break;
                case 3: T6_Label_LinePannel.spriteName = "rankline_bronze"; break;
                default: T6_Label_LinePannel.spriteName = "rankline1"; break;
            }

            vip_6.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));
            vip_6_2.SetLevel(UtilManager.instance.GetCashLevelFromCashExp(item.cash_exp));

            T6_Label_Rank.text = string.Format("{0:00}", item.rank);
            T6_Label_UserName.text = item.nickname;

            float fDist = GPSManager.instance.GetDistanceFromMe(float.Parse(item.latitude, CultureInfo.InvariantCulture), float.Parse(item.longitude, CultureInfo.InvariantCulture));

            if (fDist > 9999.0f)
                fDist = 9999.0f;
            else if (fDist >= 1000.0f)
                fDist = Mathf.Ceil(fDist);


            string strDist;

            if ((fDist % 1.0f) < 0.1f)
                strDist = string.Format("{0:0}Km", fDist);
            else
                strDist = string.Format("{0:0.0}Km", fDist);

            T6_Label_UserInfo.text = string.Format("{0} {1} {2} {3}", UtilManager.instance.GetAgeFromBirth(item.birth), item.blood_type, ResourceManager.instance.listStrConstellation[item.constellation - 1], strDist);
            T6_Label_UserLevel.text = string.Format("{0}", UtilManager.instance.GetLevelFromExp(item.game_exp));

            if (item.gender == 1) {
                T6_Button_SexCover.defaultColor = Color_Boy;
                T6_Button_SexCover.hover = Color_Boy;
            }
            if (item.gender == 2) {
                T6_Button_SexCover.defaultColor = Color_Girl;
                T6_Button_SexCover.hover = Color_Girl;
            }

            T6_Texture_UserPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(item.gender);
            PhotoManager.instance.GetPhoto(item.photo, T6_Texture_UserPhoto, (int)PhotoManager.TYPE.PROFILE);
        }
    }

    //클릭 이벤트
    public void Button_User() {
        Debug.Log("RankCellList -> Button_User() (유저정보or클럽홈)");

        // In modes 3 and 4 Link_Uid holds a club id and the club is entered. In every other mode
        // it is treated as a user uid: it is recorded in RankUIManager first, then the profile
        // request is sent.
        if (ListType != 3 && ListType != 4) {
            RankUIManager.instance.SetUserProfileUID(Link_Uid);
            NetworkManager.instance.GetProfileInfo(Link_Uid);
        }
        else
            SideMenuManager.instance.EnterClub(Link_Uid);
    }
    //클릭 이벤트
    public void Button_UserClub() {
        Debug.Log("RankCellList -> Button_UserClub() (유저정보or클럽홈)");

        // Rows bound in modes other than 2 and 11 leave Link_ClubId at its previous value, which
        // starts at 0, and 0 makes the tap do nothing.
        if (Link_ClubId == 0)
            return;

        SideMenuManager.instance.EnterClub(Link_ClubId);
    }

    //클릭 이벤트
    public void Button_AddFriend() {
        Debug.Log("RankCellList - Button_AddFriend uid:" + Link_Uid);

        // Message 57 is a format string that takes the nickname; OnPopupAddFriend receives the
        // player's choice.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[57], Link_Name), PopupManager.PopupType.OK_CANCEL, this.OnPopupAddFriend);
    }

    // 친구 신청 확인
    void OnPopupAddFriend(int res) {
        // 0 is the confirm choice. The uid is stored in FLAG.AddFriendUid before GetFriendAdd is
        // sent.
        if (res == 0) {
            FLAG.AddFriendUid = Link_Uid;
            NetworkManager.instance.GetFriendAdd(Link_Uid);
        }
    }

    //클릭 이벤트
    public void Button_DeleteFriend() {
        Debug.Log("RankCellList - Button_DeleteFriend uid:" + Link_Uid);

        // Message 73 is formatted with the nickname; OnPopupDelFriend handles the answer.
        PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[73], Link_Name), PopupManager.PopupType.OK_CANCEL, this.OnPopupDelFriend);
    }

    // 친구 삭제 확인
    void OnPopupDelFriend(int res) {
        if (res == 0) {
            // Deleting also writes the target into FLAG.AddFriendUid before the request is sent,
            // just as adding does.
            FLAG.AddFriendUid = Link_Uid;
            NetworkManager.instance.GetFriendDelete(Link_Uid);
        }
    }

    public void Button_Heart() {
        Debug.Log("RankCellList - Button_Heart uid:" + Link_Uid);

        // Takes the same path as calling ClickHeart directly; this handler only adds the log line.
        this.ClickHeart();
    }
    public void Button_Post() {
        Debug.Log("RankCellList - Button_Post uid:" + Link_Uid);

        // Tapping post on one's own row is ignored.
        if (Raldavik.ACCOUNT_DATA.user_uid == Link_Uid) return;

        // If the message scene is already current, the tap does nothing and message_target_uid is
        // left unchanged.
        if (SceneManager.instance.GetCurSceneID() != SceneManager.SceneID.MESSAGE) {

            Raldavik.GAME_DATA.message_target_uid = Link_Uid;  // 받는 대상 uid 담아두기
            SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MESSAGE, 3); //메시지-메시지보내기할때는 message_kind=3 하고 next-page로 보내주시면됨.
        
        }
    }
    public void Button_Gift() {
        Debug.Log("RankCellList - Button_Gift uid:" + Link_Uid);

    }

    /// <summary>
    /// Opens the heart confirmation only for another bound user (non-zero uid) and only when
    /// dailyHeart or heart is above zero. With both at zero it shows message 32 instead, with no
    /// callback. The send itself happens in OnSendHeart.
    /// </summary>
    public void ClickHeart() {
        if (!IsMyInfo() && Link_Uid != 0) {
            if (Raldavik.GAME_DATA.dailyHeart > 0 || Raldavik.GAME_DATA.heart > 0) {
                // Message 8 takes the nickname as its argument.
                string str = string.Format(Raldavik.GAME_DATA.dicIngameMessage[8], Link_Name);
                PopupManager.instance.OpenPopup(str, PopupManager.PopupType.OK_CANCEL, this.OnSendHeart);
            }
            else {
                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[32]);
            }
        }
        else {
            Debug.Log("자신에게는 하트 못보냄.");
        }
    }
    /// <summary>
    /// Sends exactly one heart to Link_Uid when the popup returns 0; any other value cancels.
    /// </summary>
    void OnSendHeart(int sel) {
        //0:예 1:아니오
        if (sel == 0) {
            int heartCount = 1;
            NetworkManager.instance.GetProfileHeartSend(Link_Uid, heartCount);
        }
    }

    /// <summary>
    /// Compares the bound id with the account uid. After SetDataClubProfile the bound id is a club
    /// id, so the comparison is then between a club id and a user uid.
    /// </summary>
    public bool IsMyInfo() {
        return this.Link_Uid == Raldavik.ACCOUNT_DATA.user_uid;
    }
}
