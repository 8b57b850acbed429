// Stand-in for Odin's OdinSerializeAttribute: marks a field for Odin's serializer.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
