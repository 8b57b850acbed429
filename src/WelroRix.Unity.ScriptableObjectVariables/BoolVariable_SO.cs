/*
 * An asset holding one serialized bool, which code reads and writes through bValue.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(fileName = "BoolVariable", menuName = "Variables/Bool")]
    public class BoolVariable_SO : ScriptableObject
    {
        [SerializeField]
        private bool m_bValue;

        public bool bValue { get => m_bValue; set => m_bValue = value; }
    }
}
