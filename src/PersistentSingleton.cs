using UnityEngine;

namespace _CustomUtilities
{
    /// <summary>
    /// The first instance becomes Instance and is kept across scene loads; a later one destroys
    /// itself.
    /// </summary>
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        public static T Instance;

        protected virtual void Awake()
        {
            if (Instance == null)
            {
                Instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
