// Stand-in for UnityEngine.SceneManagement.Scene: a scene found by name; valid while it is loaded, as
// GetSceneByName only finds loaded scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_strName;

        internal Scene(string _strName)
        {
            m_strName = _strName;
        }

        public bool isLoaded => SceneManager.bIsLoaded(m_strName);

        public bool IsValid() => isLoaded;

        public GameObject[] GetRootGameObjects() => SceneManager.GetSceneObjects(m_strName);
    }
}
