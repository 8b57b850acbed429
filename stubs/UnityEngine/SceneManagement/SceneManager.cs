// Stand-in for UnityEngine.SceneManagement.SceneManager: the host registers each scene's content under
// its name (a builder standing in for the scene asset). Loading builds it (Awake, then Start);
// unloading destroys its objects (OnDestroy), then completes. Loading in single mode, Unity's default, first
// unloads every loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Dictionary<string, Action> s_dictSceneBuilders = new Dictionary<string, Action>();
        private static Dictionary<string, List<GameObject>> s_dictLoadedScenes = new Dictionary<string, List<GameObject>>();
        private static List<GameObject> s_liLoadingSceneObjects;

        public static void RegisterScene(string _strSceneName, Action _builder) => s_dictSceneBuilders[_strSceneName] = _builder;

        public static Scene GetSceneByName(string _strSceneName) => new Scene(_strSceneName);

        internal static bool bIsLoaded(string _strSceneName) => s_dictLoadedScenes.ContainsKey(_strSceneName);

        internal static GameObject[] GetSceneObjects(string _strSceneName) => s_dictLoadedScenes.GetValueOrDefault(_strSceneName)?.ToArray() ?? new GameObject[0];

        internal static void AddToLoadingScene(GameObject _gameObject) => s_liLoadingSceneObjects?.Add(_gameObject);

        /// <summary>
        /// Builds the scene before returning, unlike Unity, which loads it in the next frame.
        /// </summary>
        public static void LoadScene(string _strSceneName, LoadSceneMode _eMode = LoadSceneMode.Single)
        {
            if (_eMode == LoadSceneMode.Single)
                foreach (string strLoadedSceneName in s_dictLoadedScenes.Keys.ToList())
                    UnloadSceneAsync(strLoadedSceneName);

            List<GameObject> liOuterSceneObjects = s_liLoadingSceneObjects;
            s_liLoadingSceneObjects = s_dictLoadedScenes[_strSceneName] = new List<GameObject>();
            try
            {
                MonoBehaviour.BuildScene(s_dictSceneBuilders[_strSceneName]);
            }
            finally
            {
                s_liLoadingSceneObjects = liOuterSceneObjects;
            }
        }

        /// <summary>
        /// Destroys the scene's objects before returning, unlike Unity, which unloads the scene
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string _strSceneName)
        {
            if (s_dictLoadedScenes.Remove(_strSceneName, out List<GameObject> liSceneObjects))
                foreach (GameObject gameObject in liSceneObjects)
                    Object.Destroy(gameObject);

            return new AsyncOperation();
        }
    }
}
