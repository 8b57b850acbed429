using System;
using UnityEngine;

namespace LB_Utility.Unity
{
    /// <summary>The initializer of a scene: it has initialized once all objects of its scene have awoken, until it is destroyed.
    /// Listeners run once it has initialized, at once if it already has, in the order added.</summary>
    public abstract class OrderedInitializer<T> : MonoBehaviour where T : OrderedInitializer<T>
    {
        private static bool s_bInitialized;
        private static Action s_onInitialized;

        public static void AddInitializedListener(Action _onInitialized)
        {
            if (s_bInitialized)
                _onInitialized?.Invoke();
            else
                s_onInitialized += _onInitialized;
        }

        private void Start()
        {
            s_bInitialized = true;

            Action onInitialized = s_onInitialized;
            s_onInitialized = null;
            onInitialized?.Invoke();
        }

        private void OnDestroy()
        {
            s_bInitialized = false;
        }
    }
}
