/*
 * The contract a condition list relies on: a check against a target and an optional source, plus
 * adding and removing a change listener that takes no arguments.
 */
using System;

namespace ELLEDEX.DataConditions
{
    /// <summary>What a GenericDataConditionList asks of its conditions.</summary>
    public interface IGenericDataCondition<TTarget> where TTarget : class
    {
        bool bUpdateConditionMetState(TTarget _checkTarget, TTarget _checkSource = null);
        void AddConditionMetStateChangedListener(Action _onChanged);
        void RemoveConditionMetStateChangedListener(Action _onChanged);
    }
}
