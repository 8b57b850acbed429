/*
 * Holds the player's progression as in-memory sets of string GUIDs, one set per category, plus an
 * unlocked-spell list and a rune tray seed. Loader methods hand in each set, and most mutators add
 * or remove one GUID, write the whole set back through
 * SaveLoadManager.Instance.SaveProgressionData under a fixed key, and raise an event only when the
 * set actually changed. Most queries and mutators dereference their set directly, so the matching
 * loader must run before them or they throw. InvokePlayerProgressionInitialized persists the
 * milestone set and then fires a one-shot initialization event.
 */
using LB_Utility.Singletons;
using LB_Utility.Unity;
using ELLEDEX.SaveLoad;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ELLEDEX.PlayerProgression
{
    public static class ProgressionSaveData
    {
        /// <summary>
        /// Only changed by SaveRuneTraySeed or LoadRuneTraySeed; GetRuneTraySeed returns this field
        /// as is.
        /// </summary>
        public static string s_strRuneTraySeed = string.Empty;
        /// <summary>
        /// InvokePlayerProgressionInitialized sets this to null after invoking it, so only handlers
        /// subscribed before that call ever run.
        /// </summary>
        public static event Action s_onPlayerProgressionInitialized;
        /// <summary>
        /// Plain delegate fields rather than events, so any code can invoke them or replace every
        /// existing handler by assigning with =.
        /// </summary>
        public static Action<ProgressionMilestoneBase_SO> OnProgressionMilestoneUnlocked;
        public static Action<ProgressionMilestoneBase_SO> s_onProgressionMilestoneRemoved;

        /// <summary>
        /// Becomes true once UpdateProgressionMilestoneSaveData supplies a non-null set; passing
        /// null makes it false again.
        /// </summary>
        public static bool s_bProgressionMilestonesLoaded => s_hashUnlockedProgressionMilestones != null;
        /// <summary>
        /// Tracks whether s_hashRescuedSchoolmates has been assigned from outside, since this class
        /// never creates that set itself.
        /// </summary>
        public static bool s_bRescuedSchoolmatesLoaded => s_hashRescuedSchoolmates != null;

        /// <summary>
        /// Null until LoadUnlockedSpells runs; after that it is never null.
        /// </summary>
        public static List<string> s_liUnlockedSpells;

        public static event Action<string> OnTutorialInputHintCompleted;
        public static event Action<string> OnDialogueSpeakerEncountered;
        public static event Action<string> OnFirstEncounterDialogueSeen;
        public static event Action<string> OnBossEntityCollected;
        public static event Action<string> OnPropEntityCollected;
        public static event Action<string> OnCompanionEntityCollected;
        public static event Action<string> OnArtifactCollected;
        /// <summary>
        /// Raised by SaveRuneTraySeed only, not by LoadRuneTraySeed.
        /// </summary>
        public static event Action<string> s_runeTraySeedChangedEvent;
        public static event Action<string> OnStoryActRecapSeen;


        /// <summary>
        /// Delegate fields like the milestone callbacks above: assignable and invokable from any
        /// code.
        /// </summary>
        public static Action<string> s_onLostSchoolmateRescued;
        public static Action<string> s_onRescuedSchoolmateRemoved;
        public static event Action<string> OnNonDefaultCustomizationPieceUnlocked;
        public static event Action OnAllNonDefaultCustomizationPiecesUnlocked;

        /// <summary>
        /// Null until UpdateProgressionMilestoneSaveData runs; unlock, remove and query methods
        /// only null-check their argument, so calling them earlier throws NullReferenceException.
        /// </summary>
        private static HashSet<string> s_hashUnlockedProgressionMilestones;

        /// <summary>
        /// GUIDs registered through AddUncollectedCollectionItem that have not been unlocked since;
        /// created lazily and emptied by bUnlockProgressionMilestone.
        /// </summary>
        private static HashSet<string> s_hashUncollectedCollectionItems;
        private static HashSet<string> s_hashUnlockedNonDefaultCustomizationPieces;
        /// <summary>
        /// Assigned at most once, through the ??= in
        /// SetLockedNonDefaultCustomizationPiecesAfterLoading.
        /// </summary>
        private static HashSet<string> s_hashLockedNonDefaultCustomizationPieces;
        /// <summary>
        /// The loader methods store the caller's HashSet reference rather than a copy, so later
        /// changes made through this class are visible in the caller's set and the reverse.
        /// </summary>
        public static HashSet<string> s_hashRescuedSchoolmates;
        public static HashSet<string> s_hashCollectedPropEntities;
        public static HashSet<string> s_hashCollectedArtifacts;
        public static HashSet<string> s_hashCollectedCompanionEntities;
        public static HashSet<string> s_hashCollectedBossEntities;

        private static HashSet<string> s_hashEncounteredDialogueSpeakers;
        private static HashSet<string> s_hashSeenFirstEncounterDialogues;
        private static HashSet<string> s_hashSeenStoryActRecaps;
        private static HashSet<string> s_hashAchievementsWithCollectedRewards;
        public static HashSet<string> s_hashCompletedTutorialInputHints;

        /// <summary>
        /// Saving before invoking means handlers run with the milestone set already persisted;
        /// clearing the event afterwards keeps a second call from re-notifying old subscribers.
        /// </summary>
        internal static void InvokePlayerProgressionInitialized()
        {
            SaveProgressionMilestones();

            s_onPlayerProgressionInitialized?.Invoke();
            s_onPlayerProgressionInitialized = null;
        }
        /// <summary>
        /// A missing entry under "UnlockedSpells" yields the null default, which is replaced with
        /// an empty list so callers can add to it without a null check.
        /// </summary>
        public static void LoadUnlockedSpells()
        {
            s_liUnlockedSpells = SaveLoadManager.Instance.LoadProgressionDataWithKey<List<string>>("UnlockedSpells", null);

            if (s_liUnlockedSpells == null)
            {
                s_liUnlockedSpells = new();
            }
        }

        /// <summary>
        /// Order matters: memory is updated before saving and notifying, so a handler that calls
        /// GetRuneTraySeed already sees the new seed.
        /// </summary>
        public static void SaveRuneTraySeed(string _strRuneTraySeed)
        {
            s_strRuneTraySeed = _strRuneTraySeed;
            SaveLoadManager.Instance.SaveProgressionData("RuneTraySeed", _strRuneTraySeed);
            s_runeTraySeedChangedEvent?.Invoke(_strRuneTraySeed);
        }
        public static string GetRuneTraySeed()
        {
            return s_strRuneTraySeed;
        }
        /// <summary>
        /// Only sets the in-memory value and returns it; nothing is saved and no event is raised.
        /// </summary>
        public static string LoadRuneTraySeed(string _strRuneTraySeed)
        {
            return s_strRuneTraySeed = _strRuneTraySeed;
        }

        /// <summary>
        /// Writes the whole set under one key rather than a change, and passes null through as is
        /// if the set was never loaded.
        /// </summary>
        private static void SaveProgressionMilestones()
        {
            SaveLoadManager.Instance.SaveProgressionData("UnlockedProgressionMilestones", s_hashUnlockedProgressionMilestones);
        }

        /// <summary>
        /// Duplicate GUIDs collapse in the HashSet, so registering one milestone twice still needs
        /// only one unlock to clear it.
        /// </summary>
        public static void AddUncollectedCollectionItem(ProgressionMilestoneBase_SO _progressionMilestone)
        {
            s_hashUncollectedCollectionItems ??= new HashSet<string>();

			s_hashUncollectedCollectionItems.Add(_progressionMilestone.strGuid);
        }
        /// <summary>
        /// Returns early when nothing was registered, so the all-collected event cannot fire then.
        /// Count is checked even when the GUID was not present, so once the set is empty every
        /// later unlock fires OnAllCollectionItemsUnlocked again.
        /// </summary>
        private static void RemoveUncollectedCollectionItem(ProgressionMilestoneBase_SO _progressionMilestone)
        {
			if (s_hashUncollectedCollectionItems == null)
				return;

			s_hashUncollectedCollectionItems.Remove(_progressionMilestone.strGuid);

			if (s_hashUncollectedCollectionItems.Count == 0)
				OnAllCollectionItemsUnlocked?.Invoke();
		}
        
        public static event Action OnAllCollectionItemsUnlocked;

        /// <summary>
        /// Also true when no item was ever registered, because the null set counts as nothing left
        /// to collect.
        /// </summary>
        public static bool bCheckAllCollectionItemsUnlocked()
        {
            return s_hashUncollectedCollectionItems == null || s_hashUncollectedCollectionItems.Count == 0;
        }
        
        /// <summary>
        /// HashSet.Add returns false for an already unlocked GUID, so repeat unlocks return false
        /// with no save or events. Order: save, then OnProgressionMilestoneUnlocked, then the
        /// uncollected-set removal; if milestone A was the last uncollected item, A's unlock
        /// handlers run before OnAllCollectionItemsUnlocked.
        /// </summary>
        public static bool bUnlockProgressionMilestone(ProgressionMilestoneBase_SO _progressionMilestone)
        {
            if (_progressionMilestone == null || !s_hashUnlockedProgressionMilestones.Add(_progressionMilestone.strGuid))
                return false;

            DebugHelper.Log($"Unlocked progression milestone {_progressionMilestone.name}.", LogPrefix.LogProgression);
            
            SaveProgressionMilestones();

            OnProgressionMilestoneUnlocked?.Invoke(_progressionMilestone);

            RemoveUncollectedCollectionItem(_progressionMilestone);
            
            return true;
        }

        /// <summary>
        /// Mirrors the unlock path but does not re-register the milestone as uncollected, so
        /// bCheckAllCollectionItemsUnlocked stays true after removing it.
        /// </summary>
        public static bool bRemoveProgressionMilestone(ProgressionMilestoneBase_SO _progressionMilestone)
        {
            if (_progressionMilestone == null || !s_hashUnlockedProgressionMilestones.Remove(_progressionMilestone.strGuid))
                return false;

            DebugHelper.Log($"Removed progression milestone {_progressionMilestone.name}.", LogPrefix.LogProgression);

            SaveProgressionMilestones();

            s_onProgressionMilestoneRemoved?.Invoke(_progressionMilestone);
            return true;
        }

        /// <summary>
        /// Only replaces the reference; nothing is saved and no event is raised.
        /// </summary>
        internal static void UpdateProgressionMilestoneSaveData(HashSet<string> _hashUnlockedProgressionMilestones)
        {
            s_hashUnlockedProgressionMilestones = _hashUnlockedProgressionMilestones;
        }

        /// <returns>True if the progress of milestone <paramref name="_milestoneSO"/> has been unlocked. False, otherwise.</returns>
        public static bool bIsProgressionMilestoneUnlocked(ProgressionMilestoneBase_SO _milestoneSO)
        {
            // A null milestone becomes a null GUID through ?., so the string overload is asked
            // about null instead of the access throwing.
            return bIsProgressionMilestoneUnlocked(_milestoneSO?.strGuid);
        }

        /// <returns>True if the progress of milestone <paramref name="_strMilestoneGUID"/> has been unlocked. False, otherwise.</returns>
        public static bool bIsProgressionMilestoneUnlocked(string _strMilestoneGUID)
        {
            return s_hashUnlockedProgressionMilestones.Contains(_strMilestoneGUID);
        }

        /// <summary>
        /// Unlike milestones, the event here is raised before the set is saved.
        /// </summary>
        public static bool bRescueLostSchoolmate(string _strGuid)
        {
            if (s_hashRescuedSchoolmates.Add(_strGuid))
            {
                DebugHelper.Log($"Rescued Schoolmate {_strGuid}", LogPrefix.LogProgression);
                s_onLostSchoolmateRescued?.Invoke(_strGuid);
                SaveRescuedSchoolmatesData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// No log line is written on removal, unlike rescue.
        /// </summary>
        public static bool bRemoveRescuedSchoolmate(string _strGuid)
        {
            if (s_hashRescuedSchoolmates.Remove(_strGuid))
            {
                s_onRescuedSchoolmateRemoved?.Invoke(_strGuid);
                SaveRescuedSchoolmatesData();
                return true;
            }
            return false;
        }

        private static void SaveRescuedSchoolmatesData()
        {
            SaveLoadManager.Instance.SaveProgressionData("RescuedSchoolmates", s_hashRescuedSchoolmates);
        }

        public static bool bIsLostSchoolmateRescued(string _strGuid) => s_hashRescuedSchoolmates.Contains(_strGuid);

        /// <summary>
        /// The set is stored as collected artifacts but persisted under the key
        /// "ImprintedArtifacts".
        /// </summary>
        public static void LoadCollectedArtifacts(HashSet<string> _hashImprintedArtifacts) => s_hashCollectedArtifacts = _hashImprintedArtifacts;
        public static bool bHasCollectedArtifact(string _strGuid) => s_hashCollectedArtifacts.Contains(_strGuid);

        public static void SaveCollectedArtifact(string _strGuid)
        {
            if (s_hashCollectedArtifacts.Add(_strGuid))
            {
                SaveLoadManager.Instance.SaveProgressionData("ImprintedArtifacts", s_hashCollectedArtifacts);
                OnArtifactCollected?.Invoke(_strGuid);
            }
        }


        /// <summary>
        /// Removal raises OnArtifactCollected, the same event as collecting, so handlers must call
        /// bHasCollectedArtifact to tell which happened.
        /// </summary>
        public static void RemoveCollectedArtifact(string _strGuid)
        {
            if (s_hashCollectedArtifacts.Remove(_strGuid))
            {
                SaveLoadManager.Instance.SaveProgressionData("ImprintedArtifacts", s_hashCollectedArtifacts);
                OnArtifactCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// Persisted under the key "ImitatedEntities".
        /// </summary>
        public static void LoadCollectedPropEntities(HashSet<string> _hashImitatedEntities) => s_hashCollectedPropEntities = _hashImitatedEntities;
        public static bool bHasCollectedPropEntity(string _strGuid) => s_hashCollectedPropEntities.Contains(_strGuid);

        public static void SaveCollectedPropEntity(string _strGuid)
        {
            if (s_hashCollectedPropEntities.Add(_strGuid))
            {
                DebugHelper.Log($"Collected Prop {_strGuid}", LogPrefix.LogProgression);
                SaveLoadManager.Instance.SaveProgressionData("ImitatedEntities", s_hashCollectedPropEntities);
                OnPropEntityCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// Like artifact removal, this raises the collect event, OnPropEntityCollected.
        /// </summary>
        public static void RemoveCollectedPropEntity(string _strGuid)
        {
            if (s_hashCollectedPropEntities.Remove(_strGuid))
            {
                SaveLoadManager.Instance.SaveProgressionData("ImitatedEntities", s_hashCollectedPropEntities);
                OnPropEntityCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// Persisted under the key "CompaniedEntities".
        /// </summary>
        public static void LoadCompaniedEntities(HashSet<string> _hashCompaniedEntities) => s_hashCollectedCompanionEntities = _hashCompaniedEntities;
        public static bool bHasCollectedCompanionEntity(string _strGuid) => s_hashCollectedCompanionEntities.Contains(_strGuid);
        public static void SaveCollectedCompaniedEntity(string _strGuid)
        {
            if (s_hashCollectedCompanionEntities.Add(_strGuid))
            {
                DebugHelper.Log($"Collected Companion {_strGuid}", LogPrefix.LogProgression);
                SaveLoadManager.Instance.SaveProgressionData("CompaniedEntities", s_hashCollectedCompanionEntities);
                OnCompanionEntityCollected?.Invoke(_strGuid);
            }
        }
        /// <summary>
        /// Removal raises OnCompanionEntityCollected, the same event used when collecting.
        /// </summary>
        public static void RemoveCollectedCompaniedEntity(string _strGuid)
        {
            if (s_hashCollectedCompanionEntities.Remove(_strGuid))
            {
                SaveLoadManager.Instance.SaveProgressionData("CompaniedEntities", s_hashCollectedCompanionEntities);
                OnCompanionEntityCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// Persisted under the key "CollectedBossEntities".
        /// </summary>
        public static void LoadCollectedBossEntities(HashSet<string> _hashCollectedBossEntities) => s_hashCollectedBossEntities = _hashCollectedBossEntities;
        public static bool bHasCollectedBossEntity(string _strGuid) => s_hashCollectedBossEntities.Contains(_strGuid);

        public static void SaveCollectedBossEntity(string _strGuid)
        {
            if (s_hashCollectedBossEntities.Add(_strGuid))
            {
                DebugHelper.Log($"Collected Boss {_strGuid}", LogPrefix.LogProgression);
                SaveLoadManager.Instance.SaveProgressionData("CollectedBossEntities", s_hashCollectedBossEntities);
                OnBossEntityCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// Removal raises OnBossEntityCollected, the same event used when collecting.
        /// </summary>
        public static void RemoveCollectedBossEntity(string _strGuid)
        {
            if (s_hashCollectedBossEntities.Remove(_strGuid))
            {
                SaveLoadManager.Instance.SaveProgressionData("CollectedBossEntities", s_hashCollectedBossEntities);
                OnBossEntityCollected?.Invoke(_strGuid);
            }
        }

        /// <summary>
        /// The ??= keeps the first set ever passed; later calls, even with a different set, leave
        /// it unchanged.
        /// </summary>
        public static void SetLockedNonDefaultCustomizationPiecesAfterLoading(HashSet<string> _hashLockedNonDefaultPieces)
        {
            s_hashLockedNonDefaultCustomizationPieces ??= _hashLockedNonDefaultPieces;
        }

        /// <summary>
        /// Throws if the locked set was never supplied. The event fires whenever Count is zero
        /// after the call, including when the GUID was not in the set.
        /// </summary>
        private static void RemoveLockedNonDefaultCustomizationPiece(string _strGuid)
        {
            s_hashLockedNonDefaultCustomizationPieces.Remove(_strGuid);
            if (s_hashLockedNonDefaultCustomizationPieces.Count == 0)
            {
                OnAllNonDefaultCustomizationPiecesUnlocked?.Invoke();
            }
        }

        /// <summary>
        /// Replaces the unlocked set outright; the locked set is not updated to match.
        /// </summary>
        public static void OnUnlockedCustomizationPiecesLoaded(HashSet<string> _hashUnlockedPieces)
        {
            s_hashUnlockedNonDefaultCustomizationPieces = _hashUnlockedPieces;
        }

        public static bool bIsNonDefaultCustomizationPieceUnlocked(string _strGUID)
        {
            return s_hashUnlockedNonDefaultCustomizationPieces.Contains(_strGUID);
        }
        /// <summary>
        /// Nothing is saved here; SaveUnlockedCustomizationPieces must be called separately to
        /// persist unlocks. _bLog only suppresses the log line; the locked-set update and events
        /// still happen, with OnAllNonDefaultCustomizationPiecesUnlocked firing before the
        /// per-piece event.
        /// </summary>
        public static void UnlockNonDefaultCustomizationPiece(string _strGUID, bool _bLog = true)
        {
            if (!s_hashUnlockedNonDefaultCustomizationPieces.Add(_strGUID))
                return;

            if (_bLog)
                DebugHelper.Log($"Unlocked Customization Piece {_strGUID}", LogPrefix.LogProgression);

            RemoveLockedNonDefaultCustomizationPiece(_strGUID);
            OnNonDefaultCustomizationPieceUnlocked?.Invoke(_strGUID);
        }
        /// <summary>
        /// Writes the entire unlocked set, which is how the unsaved unlocks from
        /// UnlockNonDefaultCustomizationPiece reach storage.
        /// </summary>
        public static void SaveUnlockedCustomizationPieces()
        {
            SaveLoadManager.Instance.SaveProgressionData("UnlockedNonDefaultCustomizationPieces", s_hashUnlockedNonDefaultCustomizationPieces);
        }
        

        public static void LoadEncounteredDialogueSpeakers(HashSet<string> _hashEncounteredDialogueSpeakers) 
			=> s_hashEncounteredDialogueSpeakers = _hashEncounteredDialogueSpeakers;

		/// <summary>
		/// Returns true only on the first encounter of a GUID; only then is the set saved and the
		/// event raised.
		/// </summary>
		public static bool bEncounterDialogueSpeaker(string _strDialogueSpeakerGuid)
        {
            if (!s_hashEncounteredDialogueSpeakers.Add(_strDialogueSpeakerGuid))
                return false;

            SaveLoadManager.Instance.SaveProgressionData("EncounteredDialogueSpeakers", s_hashEncounteredDialogueSpeakers);
			OnDialogueSpeakerEncountered?.Invoke(_strDialogueSpeakerGuid);
			return true;
		}

		/// <summary>
		/// Null or empty GUIDs return false before the set is touched, unlike most other queries
		/// here.
		/// </summary>
		public static bool bHasEncounteredDialogueSpeaker(string _strDialogueSpeakerGuid)
			=> !string.IsNullOrEmpty(_strDialogueSpeakerGuid) && s_hashEncounteredDialogueSpeakers.Contains(_strDialogueSpeakerGuid);


		public static void LoadSeenFirstEncounterDialogues(HashSet<string> _hashSeenDialogues) 
			=> s_hashSeenFirstEncounterDialogues = _hashSeenDialogues;


		/// <summary>
		/// Returns true only when the dialogue was newly added.
		/// </summary>
		public static bool bMarkFirstEncounterDialogueAsSeen(string _strDialogueGUID)
		{
			if (!s_hashSeenFirstEncounterDialogues.Add(_strDialogueGUID))
				return false;

			SaveLoadManager.Instance.SaveProgressionData("SeenFirstEncounterDialogues", s_hashSeenFirstEncounterDialogues);
			OnFirstEncounterDialogueSeen?.Invoke(_strDialogueGUID);
			return true;
		}
		
		/// <summary>
		/// Saves on removal but raises no event.
		/// </summary>
		public static void RemoveSeenFirstEncounterDialogue(string _strDialogueGUID)
		{
			if (!s_hashSeenFirstEncounterDialogues.Remove(_strDialogueGUID))
				return;

			SaveLoadManager.Instance.SaveProgressionData("SeenFirstEncounterDialogues", s_hashSeenFirstEncounterDialogues);
		}

		/// <summary>
		/// Same null-or-empty guard as the speaker query.
		/// </summary>
		public static bool bHasSeenFirstEncounterDialogue(string _strDialogueGUID)
			=> !string.IsNullOrEmpty(_strDialogueGUID) && s_hashSeenFirstEncounterDialogues.Contains(_strDialogueGUID);


		public static void LoadSeenStoryActRecaps(HashSet<string> _hashSeenStoryActRecaps) 
			=> s_hashSeenStoryActRecaps = _hashSeenStoryActRecaps;

		/// <summary>
		/// A repeat GUID returns early with no save or event.
		/// </summary>
		public static void AddSeenStoryActRecap(string _strGuid)
		{
			if (!s_hashSeenStoryActRecaps.Add(_strGuid))
				return;

			SaveLoadManager.Instance.SaveProgressionData("SeenStoryActRecaps", s_hashSeenStoryActRecaps);
			OnStoryActRecapSeen?.Invoke(_strGuid);
		}

		public static bool bHasSeenStoryActRecap(string _strGuid)
			=> s_hashSeenStoryActRecaps.Contains(_strGuid);


		/// <summary>
		/// Counts distinct recap GUIDs that have been recorded as seen.
		/// </summary>
		public static int iGetSeenStoryActRecaps()
			=> s_hashSeenStoryActRecaps.Count;


		public static void LoadAchievementsWithCollectedRewards(HashSet<string> _hashAchievementsWithCollectedRewards)
            => s_hashAchievementsWithCollectedRewards = _hashAchievementsWithCollectedRewards;
        
        /// <summary>
        /// Persisted under the key "CollectedAwardRewards"; no event is raised.
        /// </summary>
        public static void OnAchievementRewardCollected(string _strGuid)
        {
            if (!s_hashAchievementsWithCollectedRewards.Add(_strGuid))
                return;

            SaveLoadManager.Instance.SaveProgressionData("CollectedAwardRewards", s_hashAchievementsWithCollectedRewards);
        }

        /// <summary>
        /// Throws if LoadAchievementsWithCollectedRewards has not supplied a set yet.
        /// </summary>
        public static bool bHasCollectedRewardOfAchievement(string _strAchievementGuid)
            => s_hashAchievementsWithCollectedRewards.Contains(_strAchievementGuid);


        /// <summary>
        /// The completed-hint set is a public field and has no loader here, so it must be assigned
        /// externally before this runs.
        /// </summary>
        public static void CompleteTutorialInputHint(string _strGuid)
        {
            if (!s_hashCompletedTutorialInputHints.Add(_strGuid))
                return;

            SaveLoadManager.Instance.SaveProgressionData("CompletedTutorialInputHints", s_hashCompletedTutorialInputHints);
            OnTutorialInputHintCompleted?.Invoke(_strGuid);
        }
    }
}
