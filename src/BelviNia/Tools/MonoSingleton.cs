using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// Instance makes, on first use, a GameObject named after T that carries T and survives scene
    /// loads, as TJSDKBase.Instance does. Plugins reach it by that name.
    /// </summary>
    public class MonoSingleton<T> : TJMonoLogger where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }
    }
}
