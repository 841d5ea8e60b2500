/*
 * Decides which publishing platform the build runs on and drives that platform's login. Each Is
 * check pairs the private mPlatEnum with Application.platform, so an editor run never counts as a
 * platform, while IsNoPlat is true in any editor. Most Login methods share one pattern. If the
 * platform SDK reports a signed-in user and the LoginManager object exists, the user ID goes to
 * the server through SendPacket. If LoginManager is missing, the Login level is loaded and nothing
 * is sent. Otherwise the SDK's own login is started. For Xiaomi, MiSdkAPI's callback re-enters
 * LoginMi once the SDK answers.
 */
using UnityEngine;

//平台enum
public class PlatDataManager
{
    //平台的枚举
    private PlatEnum mPlatEnum = PlatEnum.PlatEnumIOS91;


    //91平台的ID和名字
    public string mId91 = string.Empty;

    //天猫平台ID和名字
    public string mIdTmt = string.Empty;

    public PlatDataManager()
    {
    }

    //伶境子平台枚举
    public PlatLengJingSubEnum mPlatLengJingSubEnum
    {
        get
        {
            // Read again on every access. For example, PlatCode "3" parses and casts to the enum
            // value 3. A missing or empty code gives PlatBase, and non-numeric text makes
            // int.Parse throw.
            string code = Singleton<XMGameProxy>.Instance.GetManifestMeta("PlatCode");
            if (!string.IsNullOrEmpty(code))
            {
                return (PlatLengJingSubEnum)int.Parse(code);
            }
            return PlatLengJingSubEnum.PlatBase;
        }
    }

    //判断是否是小米平台
    public bool IsMi()
    {
        // True only on an Android build when mPlatEnum is PlatEnumMi.
        if (mPlatEnum == PlatEnum.PlatEnumMi
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform == RuntimePlatform.Android)
        {
            return true;
        }

        return false;
    }

    //是否是ios plat
    public bool IsIos91()
    {
        // Needs no particular device platform: any non-editor player with the 91 enum passes.
        if (mPlatEnum == PlatEnum.PlatEnumIOS91
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        return false;
    }

    //是否是天猫平台
    public bool IsTbt()
    {
        // Requires an iPhone build, not Android.
        if (mPlatEnum == PlatEnum.PlatEnumTbt
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }

        return false;
    }

    //是否是百度多盈平台
    public bool IsBDY()
    {
        if (mPlatEnum == PlatEnum.PlatEnumBDY
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform != RuntimePlatform.IPhonePlayer
            && Application.platform == RuntimePlatform.Android)
        {
            return true;
        }

        return false;
    }
    public bool IsUC()
    {
        if (mPlatEnum == PlatEnum.PlatEnumUC
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform != RuntimePlatform.IPhonePlayer
            && Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

    //没有平台
    public bool IsNoPlat()
    {
        // Uses OR, so any editor run counts as no platform whatever mPlatEnum holds, as does
        // PlatEnumBase or PlatEnumMax on a device.
        if (mPlatEnum == PlatEnum.PlatEnumBase ||
            mPlatEnum == PlatEnum.PlatEnumMax ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            return true;
        }

        return false;
    }

    //是否是伶境平台
    public bool IsLengJing()
    {
        if (mPlatEnum == PlatEnum.PlatEnumLengJing
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform != RuntimePlatform.IPhonePlayer
            && Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

    //是否是凯英平台
    public bool IsKaiying()
    {
        // Like IsIos91, passes on any non-editor player.
        if (mPlatEnum == PlatEnum.PlatEnumKaiying
            && Application.platform != RuntimePlatform.OSXEditor
            && Application.platform != RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        return false;
    }

    //登录
    public void Login91()
    {
        //调用插件是否登陆
        bool islogined = SdkConector.IsLogined();

        Debuger.Log("Login91");

        // A signed-in 91 user is sent to the server; otherwise the SDK login is opened.
        if (islogined)
        {
            mId91 = GetId91();

            //登录成功
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                // The UIN is read again from the SDK here; GetId91 returned the same loginUin
                // value above.
                string id91 = SdkConector.loginUin();

                Debuger.Log("unity before id91 = " + id91);
                
                Singleton<SendPacket>.Instance.LOGIN_91(id91);

                Debuger.Log("unity after id91 = " + id91);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Debuger.Log("before call 91 login");
                SdkConector.NdLogin();
                Debuger.Log("after call 91 login ");
            }
            Debuger.LogError("unity init finish login ");
        }
    }

    //获取91ID
    public string GetId91()
    {
        //调用插件是否登陆
        bool islogined = SdkConector.IsLogined();

        // Gives an empty string rather than calling loginUin when the SDK reports no login.
        if (!islogined)
        {
            Debuger.LogError("GetId91 is not login");
            return string.Empty;
        }

        return SdkConector.loginUin();
    }

    //登录tbt
    public void LoginTbt()
    {
        // Unlike the other flows, no SDK login state is checked before sending mIdTmt.
        if (GameObject.Find("LoginManager") == null)
        {
            GlobalModule.Instance.LoadLevel("Login");
        }
        else
        {
            Singleton<SendPacket>.Instance.Login_TBT(GlobalModule.Instance.mPlatDataManager.mIdTmt);
        }
    }

    //小米登录
    public void LoginMi()
    {
        Debuger.Log("LoginMi");
        // Depends on MiSdkAPI.LoginId, which only MiLoginCallBack sets.
        if (MiSdkAPI.IsLogined())
        {
            mId91 = MiSdkAPI.LoginId;

            //登录成功
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {

                string id91 = MiSdkAPI.LoginId;
                Debuger.Log("unity before mi=" + id91);
                Singleton<SendPacket>.Instance.LOGIN_91(id91);
                Debuger.Log("unity after id91=" + id91);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Debuger.Log("before call MI login");
                // Starts the Xiaomi SDK login; MiLoginCallBack later stores the ID and calls
                // LoginMi again, which then takes the signed-in branch.
                MiSdkAPI.MiLogin();
                Debuger.Log("after call Mi login ");
            }
            Debuger.LogError("unity init finish login ");
        }
    }

    //伶境登录
    public void LoginLengJing()
    {
        // Login state comes from the XMGameProxy singleton, not from a plugin call.
        bool islogin = Singleton<XMGameProxy>.Instance.isLogin;

        if (islogin)
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                // Sends the sub-platform from the PlatCode manifest value together with the
                // channel user ID.
                Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(mPlatLengJingSubEnum, Singleton<XMGameProxy>.Instance.xMUser.ChannelUserId);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Singleton<XMGameProxy>.Instance.Login("Login");
            }
        }
    }

    //凯英登录
    public void LoginKaiYing()
    {
        Debuger.Log("LoginKaiYing");
        // Hands the whole flow to KaiYingConnect, with no LoginManager or login-state check here.
        KaiYingConnect.KaiyingLogin();
    }

    //UC登录
    public void LoginUC()
    {
        //调用插件是否登陆

        bool islogined = UCConfig.logined;
        Debuger.Log("Login91");

        if (islogined)
        {
            // This servername value, stored in mId91, is what LOGIN_UC sends below.
            mId91 = UCConfig.servername;

            //登录成功
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                string id91 = UCGameSdk.getSid();

                Debuger.Log("unity before id91 = " + id91);

                Singleton<SendPacket>.Instance.LOGIN_UC(mId91);

                Debuger.Log("unity after id91 = " + id91);
            }
        }
        else
        {
            if (GameObject.Find("LoginManager") == null)
            {
                GlobalModule.Instance.LoadLevel("Login");
            }
            else
            {
                Debuger.Log("before call 91 login");
                UCGameSdk.login(false, string.Empty);
                Debuger.Log("after call 91 login ");
            }
            Debuger.LogError("unity init finish login ");
        }
    }
}
