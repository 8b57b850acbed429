/*
 * Loads all player progression state from saved keyed data into the static progression save store,
 * one category at a time, and then sets up milestones. Unlocked milestones are stored as a set of
 * GUIDs. Every conditional milestone in the progression database is re-evaluated with event-based
 * conditions, and its GUID is added to or removed from that set by the current result. Its
 * condition list is kept in a static dictionary, so later condition changes unlock or remove it.
 * Collection milestones found by an addressable label and not yet unlocked are then registered as
 * uncollected.
 */
using System.Collections.Generic;
using System.Linq;
using LB_Utility.Unity;
using ELLEDEX.Database;
using ELLEDEX.DataConditions;
using ELLEDEX.PlayerProgression.Conditions;
using ELLEDEX.SaveLoad;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

namespace ELLEDEX.PlayerProgression
{
    public class PlayerProgressionInitializer : MonoBehaviour
    {
        [SerializeField]
        private AssetLabelReference m_collectionMilestoneLabel;
        /// <summary>
        /// Static and reset by ClearStatics; raised after the other categories have loaded and just
        /// before milestones load.
        /// </summary>
        public static event System.Action OnBeforeLoadProgressionMilestones;

        /// <summary>
        /// Drops all event subscribers and disposes every stored conditional condition list.
        /// </summary>
        public static void ClearStatics()
        {
            OnBeforeLoadProgressionMilestones = null;
            DisposeConditionalMilestones();
        }

        /// <summary>
        /// The callback runs last, after progression-initialized has been announced and missing
        /// collection milestones have been added. The addressable load below blocks, so this whole
        /// method completes synchronously.
        /// </summary>
        public void InitializePlayerProgression(System.Action _delegate)
        {
            InitializeUnlockedSpells();
            InitializeCollectedArtifact();
            InitializeCollectedPropEntities();
            InitializeCollectedCompanionEntities();
            InitializeCollectedBossEntities();
            InitializeRescuedSchoolmateProgression();
            InitializeEncounteredDialogueSpeakers();
            InitializeSeenFirstEncounterDialogues();
            InitializeRuneTraySeed();
            // Each key is loaded with a fresh empty set as its default value.
            ProgressionSaveData.LoadSeenStoryActRecaps(SaveLoadManager.Instance.LoadProgressionDataWithKey("SeenStoryActRecaps", new HashSet<string>()));
            ProgressionSaveData.LoadAchievementsWithCollectedRewards(SaveLoadManager.Instance.LoadProgressionDataWithKey("CollectedAwardRewards", new HashSet<string>()));
            ProgressionSaveData.s_hashCompletedTutorialInputHints = SaveLoadManager.Instance.LoadProgressionDataWithKey("CompletedTutorialInputHints", new HashSet<string>());

            OnBeforeLoadProgressionMilestones?.Invoke();
            
            InitializeProgressionMilestones();
            // Announced before missing collection milestones are registered as uncollected.
            ProgressionSaveData.InvokePlayerProgressionInitialized();

            //added milestones are only added AFTER initialization post patch (e.g. new craftables, states, spells)
            //so not initialized in database and not saved yet, we check all collection milestones here AFTER initialization once and add any missing to thebottom of the uncollected dictionary
            InitializeMissingCollectionMilestones();

            _delegate?.Invoke();
        }

        private void InitializeUnlockedSpells()
        {
            ProgressionSaveData.LoadUnlockedSpells();
        }

        private void InitializeRuneTraySeed()
        {
            // The seed is stored as a string, with an empty string as its default.
            ProgressionSaveData.LoadRuneTraySeed(SaveLoadManager.Instance.LoadProgressionDataWithKey("RuneTraySeed", string.Empty));
        }

        private void InitializeEncounteredDialogueSpeakers()
        {
            ProgressionSaveData.LoadEncounteredDialogueSpeakers(SaveLoadManager.Instance.LoadProgressionDataWithKey("EncounteredDialogueSpeakers", new HashSet<string>()));
        }

        private void InitializeSeenFirstEncounterDialogues()
        {
            ProgressionSaveData.LoadSeenFirstEncounterDialogues(SaveLoadManager.Instance.LoadProgressionDataWithKey("SeenFirstEncounterDialogues", new HashSet<string>()));
        }

        private void InitializeCollectedArtifact()
        {
            ProgressionSaveData.LoadCollectedArtifacts(SaveLoadManager.Instance.LoadProgressionDataWithKey("ImprintedArtifacts", new HashSet<string>()));
        }
        
        private void InitializeCollectedPropEntities()
        {
            ProgressionSaveData.LoadCollectedPropEntities(SaveLoadManager.Instance.LoadProgressionDataWithKey("ImitatedEntities", new HashSet<string>()));
        }

        private void InitializeCollectedCompanionEntities()
        {
            ProgressionSaveData.LoadCompaniedEntities(SaveLoadManager.Instance.LoadProgressionDataWithKey("CompaniedEntities", new HashSet<string>()));
        }

        private void InitializeCollectedBossEntities()
        {
            ProgressionSaveData.LoadCollectedBossEntities(SaveLoadManager.Instance.LoadProgressionDataWithKey("CollectedBossEntities", new HashSet<string>()));
        }

        private void InitializeRescuedSchoolmateProgression()
        {
            // Assigned directly to the save data's field rather than passed to a load method.
            ProgressionSaveData.s_hashRescuedSchoolmates = SaveLoadManager.Instance.LoadProgressionDataWithKey("RescuedSchoolmates", new HashSet<string>());
        }

        internal void InitializeProgressionMilestones()
        {
            // The set goes to the save data before conditional milestones are re-evaluated.
            // Validation then adds or removes conditional GUIDs in this same set instance.
            HashSet<string> hashUnlockedProgressionMilestones = SaveLoadManager.Instance.LoadProgressionDataWithKey("UnlockedProgressionMilestones", new HashSet<string>());

            ProgressionSaveData.UpdateProgressionMilestoneSaveData(hashUnlockedProgressionMilestones);

            ValidateConditionalProgressonMilestones(hashUnlockedProgressionMilestones);

            ProgressionSaveData.OnUnlockedCustomizationPiecesLoaded(SaveLoadManager.Instance.LoadProgressionDataWithKey("UnlockedNonDefaultCustomizationPieces", new HashSet<string>()));
        }

        private void ValidateConditionalProgressonMilestones(HashSet<string> _hashUnlockedProgressionMilestones)
        {
            // Walks every GUID in the database. Only entries that resolve to a milestone and are
            // conditional get initialized.
            ScriptableObjectDatabase database = GameDatabaseLoader.GetLoadedDatabase(ScriptableObjectDatabaseType.ProgressionMilestones);
            foreach (var kvp in database.GetGuidDictionary())
            {
                if (database.bTryGetScriptableObject(kvp.Key, out ProgressionMilestoneBase_SO progressionMilestone))
                {
                    // An exception from one milestone's conditions is logged with that milestone,
                    // and the loop continues with the rest.
                    try
                    {
                        if (progressionMilestone is ProgressionMilestoneConditional_SO conditionalProgressionMilestone)
                        {
                            InitializeConditionalMilestone(conditionalProgressionMilestone, _hashUnlockedProgressionMilestones);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError($"Exception for Milestone {progressionMilestone}:");
                        Debug.LogException(e);
                    }
                }
            }
        }

        private void InitializeConditionalMilestone(ProgressionMilestoneConditional_SO _conditionalProgressionMilestone, HashSet<string> _hashUnlockedProgressionMilestones)
        {
            // Initializes the conditions against the shared mock target and subscribes
            // OnMilestoneConditionsChanged; the return value is the current met state.
            bool bMilestonesMet = _conditionalProgressionMilestone.liUnlockCondition.bInitializeConditionsEventBased(ProgressionMilestoneDataConditionList.s_mockCheckTarget, OnMilestoneConditionsChanged);

            if (s_dictConditionalMilestones == null)
            {
                s_dictConditionalMilestones = new Dictionary<GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass>, ProgressionMilestoneBase_SO>();
            }

            // Keyed by the condition list instance, so the change callback, which receives only
            // the list, can find its milestone. Initializing the same milestone again overwrites
            // its entry.
            s_dictConditionalMilestones[_conditionalProgressionMilestone.liUnlockCondition] = _conditionalProgressionMilestone;

            // The live result overrides the saved state: a saved milestone that is no longer met
            // is removed, and a met one that was not saved is added.
            if (bMilestonesMet)
            {
                _hashUnlockedProgressionMilestones.Add(_conditionalProgressionMilestone.strGuid);
            }
            else
            {
                _hashUnlockedProgressionMilestones.Remove(_conditionalProgressionMilestone.strGuid);
            }
        }

        /// <summary>
        /// Handles changes after initialization: met conditions unlock the milestone in the save
        /// data, and unmet conditions remove it.
        /// </summary>
        private void OnMilestoneConditionsChanged(GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass> _conditionList, bool _bConditionsMet)
        {
            // A list that is not in the dictionary, including after ClearStatics has nulled it, is
            // logged and ignored.
            if (s_dictConditionalMilestones == null || !s_dictConditionalMilestones.TryGetValue(_conditionList, out var conditionalMilestone))
            {
                Debug.LogError($"Conditional Progression Milestone had its Conditions changed to {_bConditionsMet} but could not find Milestone in list!");
                return;
            }

            if (_bConditionsMet)
            {
                ProgressionSaveData.bUnlockProgressionMilestone(conditionalMilestone);
            }
            else
            {
                ProgressionSaveData.bRemoveProgressionMilestone(conditionalMilestone);
            }
        }

        /// <summary>
        /// Stops each list's event listening before disposing it, then nulls the dictionary so the
        /// next initialization builds a new one.
        /// </summary>
        private static void DisposeConditionalMilestones()
        {
            if (s_dictConditionalMilestones == null)
            {
                return;
            }
            
            foreach (var kvp in s_dictConditionalMilestones)
            {
                kvp.Key.DisableEventBasedConditionStateChange();
                kvp.Key.Dispose();
            }

            s_dictConditionalMilestones = null;
        }

        /// <summary>
        /// Map from condition list to milestone, shared across instances and created lazily for the
        /// first conditional milestone.
        /// </summary>
        private static Dictionary<GenericDataConditionList<IProgressionMilestoneDataCondition, PlayerProgressionConditionMockClass>, ProgressionMilestoneBase_SO> s_dictConditionalMilestones = null;

        /// <summary>
        /// Unlocks a milestone directly, bypassing its conditions.
        /// </summary>
        public void DebugUnlockProgressionMilestone(ProgressionMilestoneBase_SO _progressionMilestone)
        {
            ProgressionSaveData.bUnlockProgressionMilestone(_progressionMilestone);
        }
        
        private void InitializeMissingCollectionMilestones()
        {
            // Loads every milestone asset carrying the label and blocks until loading is done; the
            // null callback means no per-asset action.
            var handle = Addressables.LoadAssetsAsync<ProgressionMilestoneBase_SO>(m_collectionMilestoneLabel, null);
            handle.WaitForCompletion();
            List<ProgressionMilestoneBase_SO> milestonesList = handle.Result.ToList();

            for (int i = 0; i < milestonesList.Count; ++i)
            {
                var milestone = milestonesList[i];
                // Only milestones that are not already unlocked are added as uncollected.
                if (!ProgressionSaveData.bIsProgressionMilestoneUnlocked(milestone))
                {
                    ProgressionSaveData.AddUncollectedCollectionItem(milestone);
                }
            }

            // Released after the loop, once the loaded list is no longer read.
            Addressables.Release(handle);
        }
    }
}
