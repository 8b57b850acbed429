/*
 * Condition list for progression milestones whose parameterless wrappers pass one shared static
 * mock object as the check target, so callers never supply a target. The update wrappers pass null
 * as the source, while the progression check passes the mock as both target and source.
 */
using System;
using ELLEDEX.DataConditions;

namespace ELLEDEX.PlayerProgression.Conditions
{
    [Serializable]
    public class ProgressionMilestoneDataConditionList : GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass>
    {
        /// <summary>
        /// Shared by every list and every call; the mock class holds no state, so one instance
        /// serves all checks.
        /// </summary>
        public static readonly PlayerProgressionConditionMockClass s_mockCheckTarget = new PlayerProgressionConditionMockClass();

        public ProgressionMilestoneDataConditionList()
        {
        }

        public ProgressionMilestoneDataConditionList(bool _bEventBased) : base(_bEventBased)
        {
        }
        
        public ProgressionMilestoneDataConditionList(ProgressionMilestoneDataConditionList _copy) : base(_copy)
        {
        }

        public void InitializeConditions()
        {
            InitializeConditions(s_mockCheckTarget);
        }

        public bool bInitializeConditionsEventBased(EventBasedConditionsChangedEvent _conditionsChangedCallback)
        {
            return bInitializeConditionsEventBased(s_mockCheckTarget, _conditionsChangedCallback);
        }

        public bool bEnableEventBasedConditionStateChange()
        {
            return bEnableEventBasedConditionStateChange(s_mockCheckTarget);
        }

        public bool bUpdateConditionStates()
        {
            return bUpdateConditionStates(s_mockCheckTarget, null);
        }

        /// <summary>
        /// Unlike bUpdateConditionStates, this passes the mock object as the source as well as the
        /// target.
        /// </summary>
        public bool bCheckProgressionConditions()
        {
            return bUpdateConditionStates(s_mockCheckTarget, s_mockCheckTarget);
        }

        public void OnUpdate(float _fDeltaTime)
        {
            OnUpdate(_fDeltaTime, s_mockCheckTarget, null);
        }
    }
}
