/*
 * Scenes are identified by the name held in their reference's SceneObject. A persistent scene
 * skips the unload but still calls back at once; any other scene calls back when its async unload
 * completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace ELLEDEX.SceneManagement
{
    /// <summary>Loads scenes additively; a persistent scene stays loaded when it is unloaded.</summary>
    public static class UnitySceneManager
    {
        /// <summary>
        /// A HashSet, so marking a scene persistent twice is harmless.
        /// </summary>
        private static HashSet<string> s_hashPersistentScenes = new HashSet<string>();

        public static bool bIsSceneLoaded(AssetReferenceSceneAsset _scene)
        {
            return SceneManager.GetSceneByName(_scene.sceneObject).isLoaded;
        }

        public static void LoadScene(AssetReferenceSceneAsset _scene)
        {
            SceneManager.LoadScene(_scene.sceneObject, LoadSceneMode.Additive);
        }

        public static void AddPersistentScene(AssetReferenceSceneAsset _scene)
        {
            s_hashPersistentScenes.Add(_scene.sceneObject);
        }

        public static void UnloadScene(AssetReferenceSceneAsset _scene, Action _onUnloaded)
        {
            if (s_hashPersistentScenes.Contains(_scene.sceneObject))
            {
                _onUnloaded?.Invoke();
                return;
            }

            SceneManager.UnloadSceneAsync(_scene.sceneObject).completed += _operation => _onUnloaded?.Invoke();
        }
    }
}
