// Stand-in for the 91 SDK's native side (sign-in and billing) behind Unity's Android bridge: signs in one configured user, never takes a payment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sdk
{
    /// <summary>
    /// The activity object that SdkConector reaches through AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity.
    /// Its methods carry the names and argument types SdkConector calls; it answers as the native plug-in does,
    /// by sending a message to the "SdkConector" object on a later frame.
    /// </summary>
    public class Nd91Activity
    {
        public const string Receiver = "SdkConector";

        readonly string mUin;
        bool mInited;
        bool mLogined;
        string mSessionId = string.Empty;

        public Nd91Activity(string uin)
        {
            mUin = string.IsNullOrEmpty(uin) ? "91000001" : uin;
            Nd91Pump.Clear();
        }

        void Answer(string method, string text)
        {
            Nd91Pump.Post(Receiver, method, text);
        }

        public void NdInit(int appId, string appKey, bool isDebug)
        {
            mInited = true;
            Answer("InitResult", "0");
        }

        /// <summary>The SDK's login page: the stand-in signs the configured user in at once.</summary>
        public void NdLogin()
        {
            if (!mInited)
            {
                Answer("LoginResultFail", string.Empty);
                return;
            }
            mLogined = true;
            mSessionId = Guid.NewGuid().ToString("N");
            Answer("LoginResultSuccess", mUin);
        }

        public void NdLoginEx()
        {
            NdLogin();
        }

        public bool IsLogined()
        {
            return mLogined;
        }

        /// <summary>0 not signed in, 2 signed in with an account.</summary>
        public int GetCurrentLoginState()
        {
            return mLogined ? 2 : 0;
        }

        public string loginUin()
        {
            return mLogined ? mUin : string.Empty;
        }

        public string sessionId()
        {
            return mLogined ? mSessionId : string.Empty;
        }

        public string nickName()
        {
            return mLogined ? "91_" + mUin : string.Empty;
        }

        public int NdLogout(int param)
        {
            mLogined = false;
            mSessionId = string.Empty;
            return 0;
        }

        public void NdShowToolBar(int point)
        {
        }

        public void NdHideToolBar()
        {
        }

        public void NdPause()
        {
        }

        public void NdExit()
        {
            Answer("ExitGame", string.Empty);
        }

        /// <summary>Billing: the request is taken, and the answer is always that nothing was paid.</summary>
        public int NdUniPay(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription)
        {
            return Unpaid(cooOrderSerial);
        }

        public int NdUniPayAsyn(string cooOrderSerial, string productId, string productName, float productPrice, int productCount, string payDescription)
        {
            return Unpaid(cooOrderSerial);
        }

        public int NdUniPayForCoin(string cooOrderSerial, int needPayCoins, string payDescription)
        {
            return Unpaid(cooOrderSerial);
        }

        int Unpaid(string cooOrderSerial)
        {
            if (!mLogined)
            {
                Answer("SessionInvalid", cooOrderSerial);
                return 0;
            }
            Debug.Log("91 SDK stand-in: order " + cooOrderSerial + " not paid");
            Answer("PayResultUserCancel", cooOrderSerial);
            return 0;
        }
    }

    /// <summary>Delivers the SDK's answers on the next frame, as the native plug-in's UnitySendMessage does.</summary>
    public class Nd91Pump : MonoBehaviour
    {
        static Nd91Pump sPump;
        static readonly Queue<string[]> sQueue = new Queue<string[]>();

        public static void Post(string receiver, string method, string text)
        {
            sQueue.Enqueue(new[] { receiver, method, text });
            if (sPump == null)
            {
                GameObject go = new GameObject("Nd91Sdk");
                DontDestroyOnLoad(go);
                sPump = go.AddComponent<Nd91Pump>();
            }
        }

        public static void Clear()
        {
            sQueue.Clear();
        }

        void Update()
        {
            int n = sQueue.Count;
            for (int i = 0; i < n; i++)
            {
                string[] m = sQueue.Dequeue();
                GameObject target = GameObject.Find(m[0]);
                if (target != null)
                    target.SendMessage(m[1], m[2]);
            }
        }
    }
}
