/*
 * Lazily creates and caches one instance per type T on the first read of Instance, and creates it
 * again when the cached one is gone.
 */
using System;
using UnityEngine;

/// <summary>
/// 单例  普通类用非公开构造创建  MonoBehaviour 找场景中已有的组件 没有就挂到新建的 GameObject 上
/// </summary>
public class Singleton<T> where T : class
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            // The cast to UnityEngine.Object uses Unity's overloaded equality, so a destroyed
            // component counts as null here even though the C# reference is not.
            if (mInstance == null || (mInstance is UnityEngine.Object && (UnityEngine.Object)(object)mInstance == null))
            {
                if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
                {
                    UnityEngine.Object found = UnityEngine.Object.FindObjectOfType(typeof(T));
                    mInstance = found != null ? found as T : new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
                }
                else
                {
                    // Passing true allows non-public constructors, such as the protected one in
                    // ServerConfig.
                    mInstance = (T)Activator.CreateInstance(typeof(T), true);
                }
            }
            return mInstance;
        }
    }
}
