/*
 * Switches a set of GameObjects on or off according to whether a progression milestone condition
 * list is met. The component starts the check in Awake unless it is set to manual invocation. The
 * check first subscribes to each listed initializer that is not yet initialized and counts them.
 * Each completion callback unsubscribes, decrements the count and retries, and only at a count of
 * zero are the conditions initialized event-based, with their change callback keeping the objects
 * in sync afterwards. A missing condition list counts as met. On destroy the list's event
 * listening is disabled and the list is disposed.
 */
using System;
using LB_Utility.Unity;
using ELLEDEX.DataConditions;
using ELLEDEX.PlayerProgression.Conditions;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace ELLEDEX.PlayerProgression
{
    [Serializable]
    public class ConditionBasedEnablerData
    {
        [Tooltip("The Enabled State to set when Conditions are met.")]
        [SerializeField]
        private bool m_bTargetObjectState = true;
        [SerializeField]
        private GameObject m_gameObject;

        internal void UpdateEnabledState(bool _bConditionsMet)
        {
            if(m_gameObject == null)
            {
                return;
            }

            // Active exactly when the met state equals the target state. With target false, met
            // conditions make the object inactive and unmet ones make it active.
            m_gameObject.SetActive(_bConditionsMet == m_bTargetObjectState);
        }
    }

    public class ConditionBasedEnabler : SerializedMonoBehaviour
    {
        [Tooltip("If true, conditions will not be automatically checked. The check needs to be invoked by something else (f.e. an encounter completion event).")]
        [SerializeField]
        private bool m_bManuallyInvokeConditionCheck = false;
        [Tooltip("Initial Condition check will wait for these Objects to be initialized.")]
        [OdinSerialize]
        private ProgressionMilestoneSystem.IWaitForInitialize[] m_arWaitForInitializers = null;
        [SerializeField]
        private ProgressionMilestoneDataConditionList m_conditionList = null;
        [SerializeField]
        private ConditionBasedEnablerData[] m_arObjectDatas = null;

        /// <summary>
        /// Number of initializers still pending; TryInitialize proceeds only when this is zero.
        /// </summary>
        private int m_iWaitForInitializers = 0;

        private void OnDestroy()
        {
            if(m_conditionList != null)
            {
                m_conditionList.DisableEventBasedConditionStateChange();
                m_conditionList.Dispose();
            }
        }

        private void Awake()
        {
            if(m_bManuallyInvokeConditionCheck)
            {
                return;
            }
            
            CheckConditions();
        }

        public void CheckConditions()
        {
            // Subscriptions and the count must be in place before TryInitialize runs; if nothing
            // is pending, initialization happens immediately.
            WaitForInitializers();

            TryInitialize();
        }

        private void WaitForInitializers()
        {
            // Unsubscribes itself from the initializer that finished. The last completion brings
            // the count to zero, so its TryInitialize call performs the initialization.
            void Initializer_OnWaitForInitializeDone(ProgressionMilestoneSystem.IWaitForInitialize _IInitializer)
            {
                _IInitializer.OnWaitForInitializeDone -= Initializer_OnWaitForInitializeDone;
                m_iWaitForInitializers--;
                TryInitialize();
            }

            if (m_arWaitForInitializers != null && m_arWaitForInitializers.Length > 0)
            {
                for (var i = 0; i < m_arWaitForInitializers.Length; i++)
                {
                    var initializer = m_arWaitForInitializers[i];
                    // Null entries and initializers that are already initialized are skipped and
                    // not counted.
                    if (initializer != null && !initializer.bInitialized)
                    {
                        initializer.OnWaitForInitializeDone += Initializer_OnWaitForInitializeDone;
                        m_iWaitForInitializers++;
                    }
                }
            }
        }

        private void TryInitialize()
        {
            if (m_iWaitForInitializers != 0)
            {
                return;
            }
            
            // A null condition list short-circuits to true, so the objects take their met state
            // without any event subscription.
            UpdateConditionsMetState(m_conditionList == null || m_conditionList.bInitializeConditionsEventBased(OnConditionsMetStateChanged));
        }

        private void OnConditionsMetStateChanged(GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass> _conditionList, bool _bConditionsMet)
        {
            UpdateConditionsMetState(_bConditionsMet);
        }

        private void UpdateConditionsMetState(bool _bConditionsMet)
        {
            for (int i = 0; i < m_arObjectDatas.Length; i++)
            {
                m_arObjectDatas[i].UpdateEnabledState(_bConditionsMet);
            }
        }
    }
}
