// Stand-in for UnityEngine.Object: a named engine object; Destroy calls OnDestroy at once.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object _obj)
        {
            if (_obj is GameObject gameObject)
                gameObject.DestroyComponents();
            else if (_obj is MonoBehaviour component)
                component.DestroyComponent();
        }
    }
}
