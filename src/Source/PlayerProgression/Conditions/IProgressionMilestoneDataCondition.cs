/*
 * The condition type for milestone checks, using PlayerProgressionConditionMockClass as its
 * target.
 */
using ELLEDEX.DataConditions;

namespace ELLEDEX.PlayerProgression.Conditions
{
    public interface IProgressionMilestoneDataCondition : IGenericDataCondition<PlayerProgressionConditionMockClass>
    {
    }
}
