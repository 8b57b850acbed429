/*
 * Listeners added before Start are queued and run once after the databases load. Listeners added
 * afterwards run at once, because bProgressionLoaded stays true.
 */
using System;
using ELLEDEX.Database;
using UnityEngine;

namespace ELLEDEX.SaveLoad
{
    /// <summary>The component of the progression-loader scene: loads the game databases, then tells its listeners.</summary>
    public class GameProgressionLoader : MonoBehaviour
    {
        public static bool bProgressionLoaded { get; private set; }

        private static Action s_onProgressionLoaded;

        public static void AddProgressionLoadedListener(Action _onProgressionLoaded)
        {
            if (bProgressionLoaded)
                _onProgressionLoaded?.Invoke();
            else
                s_onProgressionLoaded += _onProgressionLoaded;
        }

        private void Start()
        {
            GameDatabaseLoader.LoadAllDatabases();
            bProgressionLoaded = true;

            // The field is cleared before invoking, so each queued listener runs once. A listener
            // added during the call sees the flag set and runs immediately.
            Action onProgressionLoaded = s_onProgressionLoaded;
            s_onProgressionLoaded = null;
            onProgressionLoaded?.Invoke();
        }
    }
}
