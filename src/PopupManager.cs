/*
 * Builds its popup objects in code on the first instance and shows one message at a time from a
 * first-in, first-out queue. Every OpenPopup overload and OpenPopupForPayment enqueues, and the
 * new popup shows at once only when none is current. OK or Cancel closes the current popup, shows
 * the next one and then runs the closed popup's callback, if it has one, with 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The message popup kept across scenes. A popup opened while another shows waits its turn.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public enum PopupType
    {
        OK,
        OK_CANCEL,
    }

    /// <summary>
    /// res 0 is OK, 1 is Cancel.
    /// </summary>
    public delegate void PopupCallback(int res);

    class PopupData
    {
        public string msg;
        public PopupType type;
        public PopupCallback cb;
        public string payment;
    }

    public static PopupManager instance = null;

    private GameObject objPopup;
    private UILabel lblMessage;
    private UILabel lblPayment;
    private GameObject btnOK;
    private GameObject btnCancel;
    private GameObject objTouchBlock;

    private PopupData current = null;
    private Queue<PopupData> queuePopup = new Queue<PopupData>();

    public bool IsOpen
    {
        get { return current != null; }
    }

    public string CurrentMessage
    {
        get { return current != null ? current.msg : null; }
    }

    void Awake()
    {
        // A later copy destroys its whole object, so instance and the queue stay single across
        // scene loads.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        objPopup = AddChild(transform, "Popup");
        lblMessage = AddChild(objPopup.transform, "lblMessage").AddComponent<UILabel>();
        lblPayment = AddChild(objPopup.transform, "lblPayment").AddComponent<UILabel>();
        btnOK = AddChild(objPopup.transform, "btnOK");
        EventDelegate.Add(btnOK.AddComponent<UIButton>().onClick, ClickOK);
        btnCancel = AddChild(objPopup.transform, "btnCancel");
        EventDelegate.Add(btnCancel.AddComponent<UIButton>().onClick, ClickCancel);
        // TouchBlock is a sibling of Popup, not its child, so only SetActiveTouchBlock turns it on
        // or off, apart from the popup.
        objTouchBlock = AddChild(transform, "TouchBlock");

        objPopup.SetActive(false);
        objTouchBlock.SetActive(false);
    }

    GameObject AddChild(Transform parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj;
    }

    public void OpenPopup(string msg)
    {
        OpenPopup(msg, PopupType.OK, null);
    }

    public void OpenPopup(string msg, PopupCallback cb)
    {
        OpenPopup(msg, PopupType.OK, cb);
    }

    public void OpenPopup(string msg, PopupType type)
    {
        OpenPopup(msg, type, null);
    }

    public void OpenPopup(string msg, PopupType type, PopupCallback cb)
    {
        Enqueue(new PopupData { msg = msg, type = type, cb = cb });
    }

    public void OpenPopupForPayment(string msg, int count, int price, PopupCallback cb)
    {
        // The payment line puts count before price: count 3 and price 500 give "x3  500". Only
        // this path sets payment, so all other popups hide that label.
        Enqueue(new PopupData { msg = msg, type = PopupType.OK_CANCEL, cb = cb, payment = string.Format("x{0}  {1}", count, price) });
    }

    void Enqueue(PopupData data)
    {
        Debug.Log("PopupManager -> OpenPopup : " + data.msg);
        queuePopup.Enqueue(data);
        if (current == null)
        {
            ShowNext();
        }
    }

    void ShowNext()
    {
        // With an empty queue current becomes null and the popup hides, so the next Enqueue shows
        // its popup at once.
        current = queuePopup.Count > 0 ? queuePopup.Dequeue() : null;
        objPopup.SetActive(current != null);
        if (current == null)
            return;

        lblMessage.text = current.msg;
        lblPayment.text = current.payment ?? string.Empty;
        lblPayment.gameObject.SetActive(current.payment != null);
        // Cancel shows only for OK_CANCEL; the OK button is never hidden.
        btnCancel.SetActive(current.type == PopupType.OK_CANCEL);
    }

    public void ClickOK()
    {
        Close(0);
    }

    public void ClickCancel()
    {
        Close(1);
    }

    /// <summary>
    /// The next queued popup is shown before the callback runs, so popups keep their order.
    /// </summary>
    void Close(int res)
    {
        // A click that comes when no popup is current does nothing.
        if (current == null)
            return;

        PopupCallback cb = current.cb;
        ShowNext();
        if (cb != null)
        {
            cb(res);
        }
    }

    public void SetActiveTouchBlock(bool isActive)
    {
        objTouchBlock.SetActive(isActive);
    }
}
