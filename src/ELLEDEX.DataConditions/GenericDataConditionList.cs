/*
 * Set a list up once with InitializeConditions or bInitializeConditionsEventBased; after that,
 * changes arrive through condition events or through OnUpdate calls. Both paths end in
 * CheckConditionsMetStateChanged, which calls back only when the combined result flips. The target
 * is stored because condition events carry no arguments. Dispose stops listening and drops the
 * callback.
 */
using System;
using UnityEngine;

namespace ELLEDEX.DataConditions
{
    /// <summary>A list of conditions, met when all of them are met. Event based, it follows its conditions' sources;
    /// else OnUpdate checks again.</summary>
    [Serializable]
    public class GenericDataConditionList<TCondition, TTarget> : IDisposable where TCondition : IGenericDataCondition<TTarget> where TTarget : class
    {
        public delegate void EventBasedConditionsChangedEvent(GenericDataConditionList<TCondition, TTarget> _conditionList, bool _bConditionsMet);

        [SerializeField]
        private TCondition[] m_arConditions = new TCondition[0];
        [SerializeField]
        private bool m_bEventBased = true;

        private EventBasedConditionsChangedEvent m_onConditionsChanged;
        private TTarget m_checkTarget;
        private bool m_bConditionsMet;
        /// <summary>
        /// This flag keeps repeated enabling from subscribing each condition twice.
        /// </summary>
        private bool m_bListening;

        public GenericDataConditionList()
        {
        }

        public GenericDataConditionList(bool _bEventBased)
        {
            m_bEventBased = _bEventBased;
        }

        public GenericDataConditionList(GenericDataConditionList<TCondition, TTarget> _copy)
        {
            // Clone copies the array but not the conditions in it, so reference-type conditions
            // end up shared between both lists.
            m_arConditions = (TCondition[])_copy.m_arConditions.Clone();
            m_bEventBased = _copy.m_bEventBased;
        }

        public void InitializeConditions(TTarget _checkTarget)
        {
            m_checkTarget = _checkTarget;
            // This sets the starting state without calling back.
            m_bConditionsMet = bUpdateConditionStates(_checkTarget, null);
        }

        public bool bInitializeConditionsEventBased(TTarget _checkTarget, EventBasedConditionsChangedEvent _conditionsChangedCallback)
        {
            m_onConditionsChanged = _conditionsChangedCallback;

            // A list that is not event based still stores the callback, but only OnUpdate can
            // trigger it.
            if (m_bEventBased)
                return bEnableEventBasedConditionStateChange(_checkTarget);

            InitializeConditions(_checkTarget);
            return m_bConditionsMet;
        }

        public bool bEnableEventBasedConditionStateChange(TTarget _checkTarget)
        {
            m_checkTarget = _checkTarget;

            if (!m_bListening)
            {
                m_bListening = true;
                foreach (TCondition condition in m_arConditions)
                    condition.AddConditionMetStateChangedListener(OnConditionMetStateChanged);
            }

            // The state is computed after subscribing and then returned; no callback is fired for
            // this first state.
            return m_bConditionsMet = bUpdateConditionStates(_checkTarget, null);
        }

        public void DisableEventBasedConditionStateChange()
        {
            if (!m_bListening)
                return;

            m_bListening = false;
            foreach (TCondition condition in m_arConditions)
                condition.RemoveConditionMetStateChangedListener(OnConditionMetStateChanged);
        }

        public bool bUpdateConditionStates(TTarget _checkTarget, TTarget _checkSource)
        {
            // TrueForAll stops at the first unmet condition. For example, with [met, unmet, met]
            // it returns false after checking two, and the third is not updated on that call.
            return Array.TrueForAll(m_arConditions, _condition => _condition.bUpdateConditionMetState(_checkTarget, _checkSource));
        }

        public void OnUpdate(float _fDeltaTime, TTarget _checkTarget, TTarget _checkSource)
        {
            // Event-based lists ignore OnUpdate, and _fDeltaTime is not used.
            if (!m_bEventBased)
                CheckConditionsMetStateChanged(_checkTarget, _checkSource);
        }

        private void OnConditionMetStateChanged()
        {
            CheckConditionsMetStateChanged(m_checkTarget, null);
        }

        private void CheckConditionsMetStateChanged(TTarget _checkTarget, TTarget _checkSource)
        {
            bool bConditionsMet = bUpdateConditionStates(_checkTarget, _checkSource);
            // For example, if the state was false and is now true, the callback gets true; a
            // second true in a row calls nothing.
            if (bConditionsMet == m_bConditionsMet)
                return;

            m_bConditionsMet = bConditionsMet;
            m_onConditionsChanged?.Invoke(this, bConditionsMet);
        }

        public void Dispose()
        {
            DisableEventBasedConditionStateChange();
            m_onConditionsChanged = null;
        }
    }
}
