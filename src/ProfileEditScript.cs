using UnityEngine;
using Raldavik;

/// <summary>
/// Editing one's own profile on the MAIN PROFILE page: nickname (checked first) and introduction,
/// each using up a voucher.
/// </summary>
public class ProfileEditScript : MonoBehaviour
{
    public GameObject objEditMenu;
    public UIInput inputNickname;
    public EditIntroduceScript editIntroduce;
    public UILabel lblNicknameVoucher;
    public UILabel lblBirthdayVoucher;
    public UILabel lblIntroduceVoucher;

    public static ProfileEditScript instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        BackToEditMenu();
    }

    public void ClickEditNickname()
    {
        // The edit uses up a voucher, which the inventory's reply counts.
        NetworkManager.instance.GetInventoryList(2);
        NGUITools.SetActive(objEditMenu, false);
        NGUITools.SetActive(inputNickname.gameObject, true);
    }

    public void ClickEditIntroduce()
    {
        // The edit uses up a voucher, which the inventory's reply counts.
        NetworkManager.instance.GetInventoryList(2);
        NGUITools.SetActive(objEditMenu, false);
        NGUITools.SetActive(editIntroduce.gameObject, true);
        editIntroduce.ClearTextArea();
    }

    /// <summary>
    /// The nickname is checked first; CallbackNicknameOK(1) then sends the edit.
    /// </summary>
    public void ClickNicknameOK()
    {
        NetworkManager.instance.GetNicknameCheck(inputNickname.value);
    }

    /// <summary>
    /// step 1: the nickname is free, so it is sent. step 2: the edit is done.
    /// </summary>
    public void CallbackNicknameOK(int step)
    {
        if (step == 1)
        {
            NetworkManager.instance.GetProfileNicknameEdit(inputNickname.value);
        }
        else if (step == 2)
        {
            BackToEditMenu();
        }
    }

    public void ClickIntroduceOK()
    {
        NetworkManager.instance.GetProfileIntroductionEdit(editIntroduce.uiInput.value);
    }

    public void BackToEditMenu()
    {
        NGUITools.SetActive(objEditMenu, true);
        NGUITools.SetActive(inputNickname.gameObject, false);
        NGUITools.SetActive(editIntroduce.gameObject, false);
        UpdateVoucherInfo();
    }

    public void UpdateVoucherInfo()
    {
        lblNicknameVoucher.text = string.Format("{0}", GAME_DATA.edit_nickname_voucher);
        lblBirthdayVoucher.text = string.Format("{0}", GAME_DATA.edit_birthday_voucher);
        lblIntroduceVoucher.text = string.Format("{0}", GAME_DATA.edit_introduce_voucher);
    }
}
