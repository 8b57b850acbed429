/*
 * Loads each database type by its enum name as the Addressables key, waiting for each load in
 * turn, and keeps the handles by type. GetLoadedDatabase returns the first asset loaded for a
 * type, or null if the type is unloaded or nothing carried its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace ELLEDEX.Database
{
    public static class GameDatabaseLoader
    {
        private static Dictionary<ScriptableObjectDatabaseType, AsyncOperationHandle<IList<ScriptableObjectDatabase>>> s_dictLoadedDatabases = new Dictionary<ScriptableObjectDatabaseType, AsyncOperationHandle<IList<ScriptableObjectDatabase>>>();

        public static void LoadAllDatabases()
        {
            foreach (ScriptableObjectDatabaseType eDatabaseType in Enum.GetValues<ScriptableObjectDatabaseType>())
            {
                AsyncOperationHandle<IList<ScriptableObjectDatabase>> handle = Addressables.LoadAssetsAsync<ScriptableObjectDatabase>(eDatabaseType.ToString(), null);
                // Waiting here makes loading synchronous, so Result is ready once the loop moves
                // on.
                handle.WaitForCompletion();
                // The indexer is used rather than Add, so a second call replaces the stored handle
                // instead of throwing.
                s_dictLoadedDatabases[eDatabaseType] = handle;
            }
        }

        public static ScriptableObjectDatabase GetLoadedDatabase(ScriptableObjectDatabaseType _eDatabaseType)
        {
            return s_dictLoadedDatabases.TryGetValue(_eDatabaseType, out var handle) ? handle.Result.FirstOrDefault() : null;
        }

        public static void UnloadAllDatabasesExcept(Action _onDone, ScriptableObjectDatabaseType _eKeptDatabaseType)
        {
            // The keys are copied with ToList first, because the loop removes entries from the
            // dictionary it walks.
            foreach (ScriptableObjectDatabaseType eDatabaseType in s_dictLoadedDatabases.Keys.Where(_eType => _eType != _eKeptDatabaseType).ToList())
            {
                Addressables.Release(s_dictLoadedDatabases[eDatabaseType]);
                s_dictLoadedDatabases.Remove(eDatabaseType);
            }

            // _onDone is called after the releases, and even when nothing was released.
            _onDone?.Invoke();
        }
    }
}
