// Stand-in for UnityEngine.Resources: the engine's memory, which this host does not manage.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }
}
