// Stand-in for UnityEngine.Sprite: blank placeholder art.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
