// Stand-in for UnityEngine.SerializeFieldAttribute: marks a field for the inspector.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }
}
