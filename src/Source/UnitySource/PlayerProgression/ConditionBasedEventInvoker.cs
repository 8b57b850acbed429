/*
 * Fires configured UnityEvents when a progression condition list evaluates to a chosen state. The
 * MonoBehaviour waits until the core scene initializer reports done, then initializes each data
 * entry. Each entry first waits for any listed objects that are not yet initialized, counting them
 * down as they report done. It then evaluates its conditions once and, unless only the awake check
 * is requested, subscribes to condition changes. On destroy, each entry unsubscribes from its
 * condition list and disposes it.
 */
using System;
using LB_Utility.Unity;
using ELLEDEX.DataConditions;
using ELLEDEX.PlayerProgression.Conditions;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace ELLEDEX.PlayerProgression
{
    [Serializable]
    public class ConditionBasedEventData : IDisposable
    {
        [Tooltip("The Condition State to match. If true, invokes Events when Conditions are met. If false, invokes Events when Conditions are not met.")]
        [SerializeField]
        private bool m_bMatchConditionState = true;
        [SerializeField]
        private UnityEvent m_event = new UnityEvent();
        [Tooltip("Initial Condition check will wait for these Objects to be initialized.")]
        [OdinSerialize]
        private ProgressionMilestoneSystem.IWaitForInitialize[] m_arWaitForInitializers = null;
        [SerializeField]
        private ProgressionMilestoneDataConditionList m_conditionList = null;

        /// <summary>
        /// Number of initializers still pending; the first condition check runs only when this
        /// drops back to zero.
        /// </summary>
        private int m_iWaitForInitializers = 0;
        /// <summary>
        /// Last evaluated result, compared against change notifications so that a repeated report
        /// of the same state does not fire the events again.
        /// </summary>
        private bool m_bConditionsMet = false;
        private bool m_bOnlyCheckOnAwake = false;

        public void Dispose()
        {
            if(m_conditionList != null)
            {
                m_conditionList.DisableEventBasedConditionStateChange();
                m_conditionList.Dispose();
            }
        }

        internal void Initialize(bool _bOnlyCheckOnAwake = false)
        {
            m_bOnlyCheckOnAwake = _bOnlyCheckOnAwake;
            if (m_arWaitForInitializers != null && m_arWaitForInitializers.Length > 0)
            {
                for (var i = 0; i < m_arWaitForInitializers.Length; i++)
                {
                    var initializer = m_arWaitForInitializers[i];
                    // Null or already-initialized objects are not counted, so if every listed
                    // object is ready the check runs immediately below.
                    if (initializer != null && !initializer.bInitialized)
                    {
                        initializer.OnWaitForInitializeDone += Initializer_OnWaitForInitializeDone;
                        m_iWaitForInitializers++;
                    }
                }
            }

            if (m_iWaitForInitializers == 0)
            {
                InitializeObjectStates(_bOnlyCheckOnAwake);
            }
        }

        private void InitializeObjectStates(bool _bOnlyCheckOnAwake = false)
        {
            UpdateConditionsMetState();

            if (_bOnlyCheckOnAwake)
            {
                return;
            }
            
            // Skipped when only the awake check is wanted, so no later condition changes reach
            // this entry.
            m_conditionList?.bInitializeConditionsEventBased(OnConditionListStateChanged);
        }

        private void Initializer_OnWaitForInitializeDone(ProgressionMilestoneSystem.IWaitForInitialize _IInitializer)
        {
            // The handler is removed before the count is decremented, so a later done event from
            // the same object cannot decrement the count again.
            _IInitializer.OnWaitForInitializeDone -= Initializer_OnWaitForInitializeDone;
            m_iWaitForInitializers--;
            if (m_iWaitForInitializers == 0)
            {
                InitializeObjectStates(m_bOnlyCheckOnAwake);
            }
        }

        private void UpdateConditionsMetState()
        {
            // A missing condition list counts as met, so with the default match state of true the
            // events fire on the first check.
            SetConditionsMetState(m_conditionList == null || m_conditionList.bCheckProgressionConditions());
        }

        private void SetConditionsMetState(bool _bConditionsMet)
        {
            m_bConditionsMet = _bConditionsMet;
            
            // The initial check fires whenever the result equals the match state. For example,
            // with the match state false and a false result, the events are invoked.
            if (m_bConditionsMet == m_bMatchConditionState)
            {
                InvokeEvents();
            }
        }

        private void OnConditionListStateChanged(GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass> _conditionList, bool _bConditionsMet)
        {
            // Only transitions pass through. A change from true to false with the match state true
            // updates the stored state without invoking the events.
            if (m_bConditionsMet == _bConditionsMet)
            {
                return;
            }
            
            SetConditionsMetState(_bConditionsMet);
        }

        private void InvokeEvents()
        {
            m_event?.Invoke();
        }
    }

    public class ConditionBasedEventInvoker : SerializedMonoBehaviour
    {
        [SerializeField]
        private bool m_bOnlyCheckOnAwake;
        [OdinSerialize]
        private ConditionBasedEventData[] m_arDatas = null;

        private void OnDestroy()
        {
            if (m_arDatas == null)
            {
                return;
            }

            for (var i = 0; i < m_arDatas.Length; i++)
            {
                m_arDatas[i]?.Dispose();
            }
        }

        private void Awake()
        {
            // Initialization is deferred to the core scene initializer's callback rather than done
            // directly in Awake.
            OrderedInitializer<CoreSceneInitializer>.AddInitializedListener(Initialize);
        }

        private void Initialize()
        {
            if (m_arDatas == null || m_arDatas.Length == 0)
            {
                return;
            }

            for (var i = 0; i < m_arDatas.Length; i++)
            {
                m_arDatas[i]?.Initialize(m_bOnlyCheckOnAwake);
            }
        }
    }
}
