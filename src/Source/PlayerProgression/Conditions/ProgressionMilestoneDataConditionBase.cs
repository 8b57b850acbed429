/*
 * Abstract base for single-value milestone conditions over the mock target; it turns off the event
 * listener target requirement and evaluates through the base class's internal check.
 */
using System;
using ELLEDEX.DataConditions;

namespace ELLEDEX.PlayerProgression.Conditions
{
    [Serializable]
    public abstract class ProgressionMilestoneDataConditionBase<TComparer, TCompareValue> : GenericDataCondition<PlayerProgressionConditionMockClass, TComparer, TCompareValue>, IProgressionMilestoneDataCondition where TComparer : Enum
    {
        protected override bool bNeedsEventListenerTarget => false;

        /// <summary>
        /// Returns the internal check result for the given target, passing the optional source
        /// through unchanged.
        /// </summary>
        public override bool bUpdateConditionMetState(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            return bGetConditionMetStateInternal(_checkTarget, _checkSource);
        }
    }
}
