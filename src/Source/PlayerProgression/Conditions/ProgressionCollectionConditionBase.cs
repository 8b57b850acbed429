/*
 * Abstract base for collection-style milestone conditions: it fixes the check target type to the
 * empty mock class and reports that no event listener target is needed.
 */
using System;
using ELLEDEX.DataConditions;

namespace ELLEDEX.PlayerProgression.Conditions
{
    public abstract class ProgressionCollectionConditionBase<TComparer, TCompareValue> : GenericCollectionConditionBase<PlayerProgressionConditionMockClass, TComparer, TCompareValue>, IProgressionMilestoneDataCondition where TComparer : Enum
    {
        protected override bool bNeedsEventListenerTarget => false;
    }
}
