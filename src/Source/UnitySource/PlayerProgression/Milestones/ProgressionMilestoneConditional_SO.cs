/*
 * Milestone asset variant that carries a serialized unlock condition list. The list starts as a
 * new empty list and is exposed read-only through a property.
 */
using ELLEDEX.DataConditions;
using ELLEDEX.PlayerProgression.Conditions;
using UnityEngine;

namespace ELLEDEX.PlayerProgression
{
    [CreateAssetMenu(fileName = "ConditionalProgressionMilestone", menuName = "ProgressionMilestones/Conditional")]
    public class ProgressionMilestoneConditional_SO : ProgressionMilestoneBase_SO
    {
        public ProgressionMilestoneDataConditionList liUnlockCondition => m_liUnlockCondition;
        [SerializeField]
        private ProgressionMilestoneDataConditionList m_liUnlockCondition = new ProgressionMilestoneDataConditionList();
    }
}
