/*
 * Register popup. It checks the account and both password fields, then sends a register-account
 * request. The checks run in order, and the first failure shows a tip and stops.
 */
using UnityEngine;

public class RegisterPopManager : MonoBehaviour
{

    public GameObject regisgerPopClose;
    public GameObject registerAndLoginBtn;

    public UIInput registerAccount;
    public UIInput registerpwd;
    public UIInput registerpwd2;
    public UIInput emailAddress;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(regisgerPopClose).onClick = OnClosePop;
        UIEventListener.Get(registerAndLoginBtn).onClick = RegisterAndLogin;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RegisterAndLogin(GameObject sender)
    {
        string tAccount = registerAccount.value;
        string tPwd = registerpwd.value;
        string tPwd2 = registerpwd2.value;
        // The word filter runs first and also clears the account field; the later checks keep the
        // user's input.
        if (Singleton<WordsShielding>.Instance.ShieldContent(tAccount))
        {
            GlobalModule.Instance.ShowTips("您输入的用户名不合法，请重新输入！");
            registerAccount.value = string.Empty;
            return;
        }

        // Uses the same 6-character minimum as the login popup, so a newly registered name can
        // also log in.
        if (tAccount.Length < 6)
        {
            GlobalModule.Instance.ShowTips("账号长度不能小于6位");
            return;
        }

        // Only the first password is checked for emptiness; an empty confirmation is then rejected
        // by the match check.
        if (string.IsNullOrEmpty(tPwd))
        {
            GlobalModule.Instance.ShowTips("密码不能为空");
            return;
        }

        if (tPwd != tPwd2)
        {
            GlobalModule.Instance.ShowTips("两次输入密码不一致");
            return;
        }

        Singleton<SendPacket>.Instance.REGISTER_ACCOUNT(tAccount, tPwd);
    }

    void OnClosePop(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
