// Stand-in for UnityEngine.TooltipAttribute: the inspector's help text of a field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string _strTooltip)
        {
        }
    }
}
