/*
 * Runs the loading screen. On start it either loads GlobalModule's currentScene asynchronously or,
 * when that name is "LoadData", starts the data download. It shows a random hero picture and tip,
 * and Update copies the async operation's progress onto the bar. Before a scene load, LoadScene
 * clears popups, resets static manager handles for the target scene, and frees unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingManger:MonoBehaviour
{
    public UIProgressBar bar;
    public UILabel progressLabel;
    public UILabel tipsLabel;

    public UITexture mTexture;

    public static LoadingManger Instance;

    private AsyncOperation async = null;

    /// <summary>
    /// True when this screen fetches data instead of loading a scene; it switches the progress
    /// mapping in Update.
    /// </summary>
    private bool loadData = false;

    /// <summary>
    /// Bar value shown when LoadScene begins.
    /// </summary>
    private float progressValue = 0;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Start()
    {
        Debuger.Log("LoadingManager 1");
        if(GlobalModule.Instance.currentScene!="LoadData")
        {
            progressValue = 0;
            StartCoroutine(LoadScene(GlobalModule.Instance.currentScene));
        }
        else
        {
            loadData = true;
            // Only LoadScene reads progressValue, so 0.9 takes effect only if Load later starts a
            // scene; the bar itself is shown at 0 here.
            progressValue = 0.9f;
            UpdateBar(0);
            StartCoroutine(LoadData());
        }

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList.Count>0)
        {//加载图片
            // The integer Random.Range excludes its maximum, so the index is always within the
            // list.
            int num = UnityEngine.Random.Range(0, Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList.Count);
            mTexture.mainTexture = Resources.Load("HeroTex/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowHeroProList[num].tHeroNameProId.ToString()) as Texture;
        }
       RandomTips();
        
    }

    public void Load(string _LevelName)
    {
        StartCoroutine(LoadScene(_LevelName));
    }

    IEnumerator LoadData()
    {
        // Waits for the end of the frame so the loading screen renders before GetData runs.
        yield return new WaitForEndOfFrame();
        Singleton<UserDataManager>.Instance.downLoadDataManager.GetData();
        
    }

    IEnumerator LoadScene(string _LevelName)
    {
        UpdateBar(progressValue);
       
        if (PopViewManager.allPopViewList != null)
        {
            PopViewManager.allPopViewList.Clear();
        }

        double time = TimeManager.GetEpochMill();
        // Static handles are reset before the new scene starts loading.
        ResetInstance(_LevelName);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // Stored so Update can read its progress every frame.
        async = Application.LoadLevelAsync(_LevelName);
       
        yield return async;
        Debuger.Log( _LevelName + " Loading complete cost " + (TimeManager.GetEpochMill() - time) + " mill sec");
    }

    private void ResetInstance(string _LevelName)
    {
        if (_LevelName == "Fighting")
        {
            if (LobbyManager.Instance != null)
            {
                LobbyManager.Instance.StopAllCoroutines();
            }

            // -1 is SleepTimeout.NeverSleep: the screen stays on during a fight.
            Screen.sleepTimeout = -1;
            LobbyManager.Instance =null;
            EliteManager.instance=null;
            LoginManager.Instance =null;
        }
        else if (_LevelName == "Lobby")
        {
            // -2 is SleepTimeout.SystemSetting; the lobby also caps the frame rate at 30.
            Screen.sleepTimeout = -2;
            Application.targetFrameRate = 30;
            FightingManager.Instance =null ;
            ShowNumberManager.instance=null;
            EffectManager.instance=null;
            LoginManager.Instance =null;
        }
    }


    /// <summary>
    /// Loading条及显示文字更新,0-1的值
    /// </summary>
    /// <param name="value">Value.</param>
    public void UpdateBar(float value)
    {
        bar.value = value;
        // Truncated, not rounded: 0.876 shows as 87%.
        int temValue = (int)(value * 100);
        progressLabel.text = string.Format("{0:0}%", temValue);
        bar.ForceUpdate();
    }

    /// <summary>
    /// 随机TIP
    /// </summary>
    private  void RandomTips()
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList.Count>0)
        {
            int num = UnityEngine.Random.Range(0, Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList.Count);
            tipsLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mLoadingShowTipsProList[num].tDesc;
        }
        else
        {
            tipsLabel.text = string.Empty;
        }
    }


    void Update()
    {
        if (!loadData)
        {
            if (async != null)
            {
                // Scene mode shows the raw async progress.
                UpdateBar(async.progress);
            }
        }
        else
        {
            if (async != null)
            {
                // Data mode maps progress into the upper half: 0.4 shows as 0.7, or 70%.
                UpdateBar(0.5f + async.progress * 0.5f);
            }
        }
    }
}
