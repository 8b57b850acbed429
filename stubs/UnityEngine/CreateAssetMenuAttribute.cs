// Stand-in for UnityEngine.CreateAssetMenuAttribute: the editor's menu entry of an asset type.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
