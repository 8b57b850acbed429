using UnityEngine;

namespace LB_Utility.Singletons
{
    /// <summary>A manager of the persistent-managers scene, reached through Instance while it lives.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }
    }
}
