/*
 * Base of a single serialized condition: subclasses supply the check and a listener on the
 * condition's source. All change listeners share one delegate, so the source listener starts with
 * the first listener added and stops when the last is removed.
 */
using System;
using UnityEngine;

namespace ELLEDEX.DataConditions
{
    [Serializable]
    public abstract class GenericDataCondition<TTarget, TComparer, TCompareValue> : IGenericDataCondition<TTarget> where TTarget : class where TComparer : Enum
    {
        [SerializeField]
        protected TComparer m_eTComparer;
        [SerializeField]
        protected TCompareValue m_eTCompareValue;

        private Action m_onConditionMetStateChanged;

        /// <summary>True if the event listener needs the check target; the source of the condition is static otherwise.</summary>
        protected abstract bool bNeedsEventListenerTarget { get; }

        public virtual bool bUpdateConditionMetState(TTarget _checkTarget, TTarget _checkSource = null)
        {
            return bGetConditionMetStateInternal(_checkTarget, _checkSource);
        }

        protected abstract bool bGetConditionMetStateInternal(TTarget _checkTarget, TTarget _checkSource = null);

        protected abstract void StartEventListener();

        protected abstract void StopEventListener();

        /// <summary>Called by the event listener when the source of the condition changed.</summary>
        protected void UpdateEventBasedConditionMetState()
        {
            m_onConditionMetStateChanged?.Invoke();
        }

        public void AddConditionMetStateChangedListener(Action _onChanged)
        {
            // A null delegate means no listeners yet, so StartEventListener runs only for the
            // first one.
            if (m_onConditionMetStateChanged == null)
                StartEventListener();

            m_onConditionMetStateChanged += _onChanged;
        }

        public void RemoveConditionMetStateChangedListener(Action _onChanged)
        {
            // With no listeners, removal returns early, so StopEventListener is never called
            // without a matching start.
            if (m_onConditionMetStateChanged == null)
                return;

            m_onConditionMetStateChanged -= _onChanged;

            // Removing a delegate that was never added leaves the field non-null, so the source
            // listener keeps running.
            if (m_onConditionMetStateChanged == null)
                StopEventListener();
        }
    }
}
