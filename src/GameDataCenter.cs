/*
 * Holds the user name, password, user id and one flag in a lazily created shared instance, and
 * persists them as UTF-8 XML in Config.xml under the persistent data path. Save serializes the
 * current object's public fields and overwrites any existing file. Load deserializes that file and
 * replaces the shared instance, so references to the old instance held elsewhere keep the old
 * values. Both methods catch exceptions and log them instead of throwing.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Text;
[System.Serializable]
public class GameDataCenter
{
    private static volatile GameDataCenter instance = null;
    private static object syncRoot = new object();


    public string mUserName = string.Empty;
    public string mPassWord = string.Empty;
    public string mUserID = string.Empty;
    public string mIsFacebookNeedAuto = "1";


    public static GameDataCenter Instance
    {
        get
        {
            //double-check 单例 + lock 线程安全 静态模式，实现lazy 因为刚开始不会被初始化，使用的时候才会new
            if (instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating an instance, and volatile makes the published reference visible to
                // every thread.
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new GameDataCenter();
                }
            }

            return instance;
        }
    }





    //====================================================================
    // 本地路径数据


    public string mDataFilePath
    {
        get
        {
            // The persistent data path survives app restarts, so a saved file is found again on
            // the next launch.
            return Application.persistentDataPath + "/Config.xml";
        }
    }
    
    
    public bool mHasSave
    {
        get
        {
            return File.Exists(mDataFilePath);
        }
    }
    //====================================================================
    // 数据保存和加载的方法


    public void Save()
    {
        try
        {
            StreamWriter m = new StreamWriter(File.Open(mDataFilePath, FileMode.Create), Encoding.UTF8);
            XmlSerializer seria = new XmlSerializer(typeof(GameDataCenter));
            seria.Serialize(m, this);
            m.Close();
        }
        catch (System.Exception e)
        {
            Debuger.Log("Save Error:" + e.ToString());
        }
    }


    public bool Load()
    {
        try
        {
            // A missing file returns false without touching instance, so callers keep the
            // defaults.
            if (!mHasSave)
            {
                return false;
            }
            using (StreamReader wr = new StreamReader(File.Open(mDataFilePath, FileMode.Open), Encoding.UTF8))
            {
            XmlSerializer seria = new XmlSerializer(typeof(GameDataCenter));
            GameDataCenter dataCenter = seria.Deserialize(wr) as GameDataCenter;
            wr.Close();
            // Only the shared reference changes; the object Load was called on is not updated.
            instance = dataCenter;
            }
        }
        catch (System.Exception e)
        {
            Debuger.Log("Load Fail:" + e.ToString());
            // A file that exists but fails to parse also returns false and leaves instance
            // unchanged.
            return false;
        }
        return true; 
    }

}
