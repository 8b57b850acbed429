// Stand-in for UnityEngine.SceneManagement.LoadSceneMode: single replaces every loaded scene, additive adds to them.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
