/*
 * Component holding two inspector-assigned arrays of conditional milestone assets, named as the
 * source and destination of unlock conditions.
 */
using UnityEngine;

namespace ELLEDEX.PlayerProgression
{
    public class CopyConditionalMIlestoneConditionsFromTO : MonoBehaviour
    {
        [SerializeField]
        private ProgressionMilestoneConditional_SO[] m_from;
        [SerializeField]
        private ProgressionMilestoneConditional_SO[] m_to;

        private void CopyUnlockConditionsFromTo()
        {

        }
    }
}
