/*
 * Login popup. It prefills the account and password from PlayerPrefs, checks the input when the
 * login button is clicked, and then shows loading and sends the credentials. It closes itself
 * through PopViewManager, or swaps to the register popup.
 */
using UnityEngine;

public class LoginPopManager : MonoBehaviour
{

    public UIInput loginAccount;
    public UIInput loginpwd;

    public GameObject closeBtn;
    public GameObject loginBtn;
    public GameObject registerAccountBtn;
    public GameObject changePasswordBtn;

    // Use this for initialization
    void Start()
    {

        // The fields are prefilled only when an earlier login saved an Account key.
        if (PlayerPrefs.HasKey("Account"))
        {
            string account = PlayerPrefs.GetString("Account");
            string pwd = PlayerPrefs.GetString("pwd");

            loginAccount.value = account;
            loginpwd.value = pwd;
        }
        UIEventListener.Get(registerAccountBtn).onClick = OnShowRegisterPop;
        UIEventListener.Get(closeBtn).onClick = OnClosePop;
        UIEventListener.Get(loginBtn).onClick = Login;
    }
    /// <summary>
    /// 弹出注册对话框
    /// </summary>
    void OnShowRegisterPop(GameObject sender)
    {
        // Closes this popup before creating the register popup, so only one of them is open.
        OnClosePop(gameObject);
        PopViewManager.CreatePopPanel("Login/RegisterPop");
    }

    /// <summary>
    /// 关闭对话框
    /// </summary>
    void OnClosePop(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    /// <summary>
    /// 登陆
    /// </summary>
    void Login(GameObject sender)
    {
        string tAccount = loginAccount.value;
        string tPwd = loginpwd.value;
        // Accounts shorter than 6 characters are rejected before any request is sent; a
        // 6-character name passes.
        if (tAccount.Length < 6)
        {
            GlobalModule.Instance.ShowTips("账号输入有误！");
            return;
        }

        if (string.IsNullOrEmpty(tPwd))
        {
            GlobalModule.Instance.ShowTips("密码不能为空");
            return;
        }
        GlobalModule.Instance.ShowLoading();
        // Reset before the request is sent, so no reply to this login sees the download state of
        // the previous one.
        Singleton<UserDataManager>.Instance.downLoadDataManager.isFinishDownload = false;
        Singleton<SendPacket>.Instance.LOGIN(tAccount, tPwd);
    }

    void ChangePassword(GameObject sender)
    {
        Debuger.Log("修改密码！");
    }
}
