/*
 * Fills one chat-message row from a CHATTING_OBJECT. SetData shows either the own-message bubble
 * or the other-message bubble, tints its background, sets the text and send time, and sizes the
 * message label. Both branches follow the same steps and differ only in which widgets they use and
 * where the tint's gender value comes from.
 */
using UnityEngine;
using Raldavik;

public class ChatContentsListObjectScript : cUIScrollListBase {
	
	public UILabel lblMyMessage;
    public UILabel lblMyTime;
    public UISprite sprMyBg;

    public UILabel lblYourMessage;
    public UILabel lblYourTime;
    public UISprite sprYourBg;
    
    public GameObject objMyChat;
    public GameObject objYourChat;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(CHATTING_OBJECT item)
    {
        // A null item returns at once and leaves the row as it was.
        if (item == null)
        {
            return;
        }

        // Only sender_type 0 shows the own bubble. Every other value shows the other bubble, and
        // the unused bubble is hidden.
        if (item.sender_type == 0)
        {
            NGUITools.SetActive(objMyChat, true);
            NGUITools.SetActive(objYourChat, false);

            // 성별구별
            if(GAME_DATA.gender == 1)
            {
                // A gender of 1 gives a light blue background, and any other value gives a light
                // pink one.
                sprMyBg.color = new Color32(228, 248, 255, 255);               
             }
            else
            {
                sprMyBg.color = new Color32(255, 228, 228, 255);
            }

            lblMyMessage.text = item.chatmessage;
            // The tt specifier makes this a 12-hour clock with the culture's AM/PM designator.
            lblMyTime.text = UtilManager.instance.GetLocalTimeFormat(item.date_send_utc).ToString(("yyyy/MM/dd tt h:mm"));

            // 줄바꿈 처리…
            lblMyMessage.alignment = NGUIText.Alignment.Left;

            // AssumeNaturalSize first sizes the label to its text, so the width test sees the
            // one-line width. A natural width of 400 stays free at 400, while a width of 900 is
            // pinned to 662 so the text wraps and the height grows.
            lblMyMessage.AssumeNaturalSize();
            if (lblMyMessage.width < 662)
            {
                lblMyMessage.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                lblMyMessage.overflowMethod = UILabel.Overflow.ResizeHeight;
                lblMyMessage.width = 662;
            }
        }
        else
        {
            NGUITools.SetActive(objMyChat, false);
            NGUITools.SetActive(objYourChat, true);

            // The tint for the other bubble comes from the profile that
            // ChatContentsListScript.instance returns, not from the item.
            int gender = ChatContentsListScript.instance.GetProfile().gender;

            if (gender == 1)
            {
                sprYourBg.color = new Color32(228, 248, 255, 255);
            }
            else
            {
                sprYourBg.color = new Color32(255, 228, 228, 255);
            }

            lblYourMessage.text = item.chatmessage;
            lblYourTime.text = UtilManager.instance.GetLocalTimeFormat(item.date_send_utc).ToString(("yyyy/MM/dd tt h:mm"));


            // 줄바꿈 처리…
            lblYourMessage.alignment = NGUIText.Alignment.Left;

            lblYourMessage.AssumeNaturalSize();
            if (lblYourMessage.width < 662)
            {
                lblYourMessage.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                lblYourMessage.overflowMethod = UILabel.Overflow.ResizeHeight;
                lblYourMessage.width = 662;
            }
        }



    }
}
