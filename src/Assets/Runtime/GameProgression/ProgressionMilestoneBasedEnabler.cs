/*
 * Shows or hides scene objects depending on whether a set of progression milestones is unlocked.
 * MilestoneBasedEnabler waits until ProgressionSaveData reports that milestones are loaded, then
 * has each of its MilestoneBasedEnabledData entries evaluate its required milestones and set its
 * objects active or inactive. Unless told to check only once, it then forwards milestone unlock
 * and removal events to every entry, so each entry can update its objects incrementally.
 * UnlockMilestoneOnAwake is the producer side: it unlocks configured milestones through
 * ProgressionSaveData once the core scene initializer reports in.
 */
using ELLEDEX.PlayerProgression;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ELLEDEX.ProgressionMilestoneSystem
{
    /// <summary>
    /// One rule that maps a list of required milestones to the active state of one awaited object
    /// plus any number of extra GameObjects.
    /// </summary>
    [System.Serializable]
    public class MilestoneBasedEnabledData
    {
        /// <summary>
        /// Required milestones seen as locked. It is created lazily and filled only by
        /// bAllMilestonesUnlocked and OnMilestoneRemoved, and emptied by OnMilestoneUnlocked. It
        /// stays null while no required milestone has ever been found missing.
        /// </summary>
        private HashSet<ProgressionMilestoneBase_SO> m_hashMissingProgressionMilestones;

        [SerializeField] private ProgressionMilestoneBase_SO[] m_arRequiredProgressionMilestones;
        [OdinSerialize, Tooltip("The MilestoneBasedEnabler will wait for the MilestoneEnabledObject to be initialized. " +
            "After that, the required milestones will be checked, and the MilestoneEnabledObject as well as the additional Objects will be disabled or enabled, according to the value of " +
            "bEnableIfMilestonesUnlocked. If this object is null, the MilestoneBasedEnabler will not wait for initialization, but disable or enable the additional objects immediately according to the conditions.")]
        private IWaitForInitialize m_goMilestoneEnabledObject;
        [SerializeField, Tooltip("Objects that can be enabled or disabled, according to the conditions and the value of bEnableIfMilestonesUnlocked. " +
            "NOTE: THE INITIALIZATION OF THESE OBJECTS WILL NOT BE AWAITED.")]
        private GameObject[] m_arAdditionalObjects;
        [Tooltip("If true, the MilestoneEnabledObject as well as the AdditionalObjects will be enabled after initialization, if the required milestones are unlocked. If false, the objects will be disabled.")]
        [SerializeField] private bool m_bEnableIfMilestonesUnlocked;


        /// <summary>
        /// When no awaited object is configured, or it is already initialized, the state is applied
        /// now. Otherwise UpdateObjectState runs from the object's OnWaitForInitializeDone event.
        /// </summary>
        internal void Initialize()
        {
            if(m_goMilestoneEnabledObject == null)
            {
                UpdateObjectState(m_goMilestoneEnabledObject);
            }
            else if(m_goMilestoneEnabledObject.bInitialized)
            {
                UpdateObjectState(m_goMilestoneEnabledObject);
            }
            else
            {
                m_goMilestoneEnabledObject.OnWaitForInitializeDone += UpdateObjectState;
            }
        }

        /// <summary>
        /// The parameter only matches the event signature and is not read. Initialize also passes
        /// null here when no awaited object exists.
        /// </summary>
        public void UpdateObjectState(IWaitForInitialize _IInitializer)
        {
            bool bShow = bAllMilestonesUnlocked();
            // Example: with m_bEnableIfMilestonesUnlocked false and every milestone unlocked,
            // bShow is true and the objects are disabled.
            bool bEnable = m_bEnableIfMilestonesUnlocked ? bShow : !bShow;

            UpdateObjectState(bEnable);
        }

        private void UpdateObjectState(bool _bEnable)
        {
            // The null-conditional skips the awaited object when none is configured, leaving only
            // the additional objects.
            m_goMilestoneEnabledObject?.goMilestoneEnabledObject.SetActive(_bEnable);
            if (m_arAdditionalObjects != null)
                for (int iIndex = 0; iIndex < m_arAdditionalObjects.Length; ++iIndex)
                    m_arAdditionalObjects[iIndex].SetActive(_bEnable);
        }

        /// <summary>
        /// Returns true for a null or empty requirement list. As a side effect, each locked
        /// milestone is recorded in m_hashMissingProgressionMilestones, which is what later lets
        /// OnMilestoneUnlocked detect the moment the last one unlocks. Entries are never removed
        /// here.
        /// </summary>
        public bool bAllMilestonesUnlocked()
        {
            bool bAllMilestonesUnlocked = true;

            if (m_arRequiredProgressionMilestones != null)
                for (int iIndex = 0; iIndex < m_arRequiredProgressionMilestones.Length; ++iIndex)
                {
                    if (!ProgressionSaveData.bIsProgressionMilestoneUnlocked(m_arRequiredProgressionMilestones[iIndex]))
                    {
                        if (m_hashMissingProgressionMilestones == null)
                            m_hashMissingProgressionMilestones = new HashSet<ProgressionMilestoneBase_SO>();

                        m_hashMissingProgressionMilestones.Add(m_arRequiredProgressionMilestones[iIndex]);

                        bAllMilestonesUnlocked = false;
                    }
                }

            return bAllMilestonesUnlocked;
        }

        /// <summary>
        /// Acts only if the set exists, meaning a check or removal has recorded something missing.
        /// Once the last missing milestone is removed, the set becomes empty and the objects get
        /// the "unlocked" state. A call that finds the set already empty reapplies that same state.
        /// </summary>
        internal void OnMilestoneUnlocked(ProgressionMilestoneBase_SO _milestone)
        {
            if (!m_arRequiredProgressionMilestones.Contains(_milestone))
                return;

            if (m_hashMissingProgressionMilestones != null)
            {
                m_hashMissingProgressionMilestones.Remove(_milestone);

                if (m_hashMissingProgressionMilestones.Count == 0)
                    UpdateObjectState(m_bEnableIfMilestonesUnlocked);
            }
        }

        /// <summary>
        /// Any required milestone being removed makes the requirement unmet, so the "locked" state
        /// is applied at once without re-checking the others.
        /// </summary>
        internal void OnMilestoneRemoved(ProgressionMilestoneBase_SO _milestone)
        {
            if (!m_arRequiredProgressionMilestones.Contains(_milestone))
                return;

            if (m_hashMissingProgressionMilestones == null)
                m_hashMissingProgressionMilestones = new HashSet<ProgressionMilestoneBase_SO>();

            m_hashMissingProgressionMilestones.Add(_milestone);

            UpdateObjectState(!m_bEnableIfMilestonesUnlocked);
        }
    }

    /// <summary>
    /// Drives every configured entry from ProgressionSaveData's load, unlock and removal events.
    /// </summary>
    public class MilestoneBasedEnabler : SerializedMonoBehaviour
    {
        /// <summary>
        /// Read in both Awake and OnDestroy. It must keep its value between the two so the event
        /// unsubscriptions match the subscriptions.
        /// </summary>
        [Tooltip("If true, Milestones will only be checked on Awake instead of also reacting to Milestones being unlocked after that.")]
        [SerializeField] private bool m_bOnlyCheckOnAwake = false;
        [OdinSerialize]
        private MilestoneBasedEnabledData[] m_arMilestoneBasedEnabledDatas;


        private void Awake()
        {
            // Evaluating before milestones are loaded would report them as locked, so
            // initialization is deferred until the load event when needed.
            if (ProgressionSaveData.s_bProgressionMilestonesLoaded)
            {
                InitializeMilestoneEnabledObjects();
            }
            else
            {
                ProgressionSaveData.s_onPlayerProgressionInitialized += OnProgressionMilestonesLoaded;
            }

            if (!m_bOnlyCheckOnAwake)
            {
                ProgressionSaveData.OnProgressionMilestoneUnlocked += OnProgressionMilestoneUnlocked;
                ProgressionSaveData.s_onProgressionMilestoneRemoved += OnProgressionMilestoneRemoved;
            }
        }

        private void OnProgressionMilestonesLoaded()
        {
            InitializeMilestoneEnabledObjects();
            // Unsubscribes after the first call so the entries are initialized only once.
            ProgressionSaveData.s_onPlayerProgressionInitialized -= OnProgressionMilestonesLoaded;
        }

        private void OnDestroy()
        {
            if (!m_bOnlyCheckOnAwake)
            {
                ProgressionSaveData.OnProgressionMilestoneUnlocked -= OnProgressionMilestoneUnlocked;
                ProgressionSaveData.s_onProgressionMilestoneRemoved -= OnProgressionMilestoneRemoved;
            }
        }

        private void InitializeMilestoneEnabledObjects()
        {
            for(int iIndex = 0; iIndex < m_arMilestoneBasedEnabledDatas.Length; ++iIndex)
            {
                m_arMilestoneBasedEnabledDatas[iIndex].Initialize();
            }
        }

        private void OnProgressionMilestoneUnlocked(ProgressionMilestoneBase_SO _milestone)
        {
            for (int iIndex = 0; iIndex < m_arMilestoneBasedEnabledDatas.Length; ++iIndex)
            {
                m_arMilestoneBasedEnabledDatas[iIndex].OnMilestoneUnlocked(_milestone);
            }
        }

        private void OnProgressionMilestoneRemoved(ProgressionMilestoneBase_SO _milestone)
        {
            for (int iIndex = 0; iIndex < m_arMilestoneBasedEnabledDatas.Length; ++iIndex)
            {
                m_arMilestoneBasedEnabledDatas[iIndex].OnMilestoneRemoved(_milestone);
            }
        }
    }

    /// <summary>
    /// Unlocks a fixed list of milestones either during Awake or during Start.
    /// </summary>
    public class UnlockMilestoneOnAwake : MonoBehaviour
    {
        /// <summary>
        /// Chooses which Unity callback registers the unlock listener.
        /// </summary>
        [SerializeField] private Timing m_eTiming = Timing.Awake;
        [SerializeField] private ProgressionMilestoneBase_SO[] m_arMilestoneToUnlock = new ProgressionMilestoneBase_SO[0];

        private enum Timing
        {
            Awake   = 0,
            Start = 1,

        }

        private void Awake()
        {
            if (m_eTiming == Timing.Awake)
                LB_Utility.Unity.OrderedInitializer<LB_Utility.Unity.CoreSceneInitializer>.AddInitializedListener(UnlockMilestones);
        }

        private void Start()
        {
            if (m_eTiming == Timing.Start)
                LB_Utility.Unity.OrderedInitializer<LB_Utility.Unity.CoreSceneInitializer>.AddInitializedListener(UnlockMilestones);
        }

        private void UnlockMilestones()
        {
            // The result of each unlock call is ignored. An empty array, which is the default,
            // unlocks nothing.
            for (int iMilestone = 0; iMilestone < m_arMilestoneToUnlock.Length; ++iMilestone)
                ProgressionSaveData.bUnlockProgressionMilestone(m_arMilestoneToUnlock[iMilestone]);
        }
    }
}
