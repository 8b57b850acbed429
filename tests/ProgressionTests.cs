/*
 * Exercises the progression system end to end on top of GameTest. Each test builds milestones
 * through Host, boots the game, and drives unlocks, saved sets, enablers, resources and localized
 * names. It checks the results through the public static API, raised events, the JSON save file
 * and the captured console log. Restart simulates a second launch that reads the file written by
 * the first. Tests run one after another, since they share static game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELLEDEX.Database;
using ELLEDEX.Example;
using ELLEDEX.PlayerProgression;
using ELLEDEX.PlayerProgression.Conditions;
using ELLEDEX.ProgressionMilestoneSystem;
using ELLEDEX.SceneManagement;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.SceneManagement;
using Xunit;
using static ELLEDEX.DataConditions.GenericDataConditionComparers;

namespace ELLEDEX.Tests
{
    public class ProgressionTests : GameTest
    {
        /// <summary>
        /// Names of the string-array sets in the save file; the initialization test writes Saved
        /// into each of them to check that they are all read back.
        /// </summary>
        private static readonly string[] s_arSavedSetKeys = { "UnlockedSpells", "ImprintedArtifacts", "ImitatedEntities", "CompaniedEntities", "CollectedBossEntities", "RescuedSchoolmates",
            "EncounteredDialogueSpeakers", "SeenFirstEncounterDialogues", "SeenStoryActRecaps", "CollectedAwardRewards", "CompletedTutorialInputHints", "UnlockedNonDefaultCustomizationPieces" };

        /// <summary>
        /// The conditions go into the milestone's m_liUnlockCondition list; with no conditions, the
        /// entry-point test expects the milestone to count as unlocked.
        /// </summary>
        private static ProgressionMilestoneBase_SO ConditionalMilestone(string _strName, params IProgressionMilestoneDataCondition[] _arConditions)
        {
            return Host.CreateMilestone<ProgressionMilestoneConditional_SO>(_strName, ("m_liUnlockCondition", Host.ConditionList(_arConditions)));
        }

        [Fact]
        public void BootLoadsTheScenesInOrderOnlyOnce()
        {
            int iCoreSceneBuilds = 0;
            bool bLoaderAndProgressionLoadedBeforeCoreScene = false;
            void BuildCoreScene()
            {
                iCoreSceneBuilds++;
                // Checked at the moment the core scene is built: the loader scene must already be
                // loaded and the milestones read.
                bLoaderAndProgressionLoadedBeforeCoreScene = SceneManager.GetSceneByName("GameProgressionLoader").isLoaded && ProgressionSaveData.s_bProgressionMilestonesLoaded;
            }

            Host.Boot(new ProgressionMilestoneBase_SO[0], new ProgressionMilestoneBase_SO[0], BuildCoreScene);
            // A second boot must not build the core scene again, so the counter stays at 1.
            Host.Boot(new ProgressionMilestoneBase_SO[0], new ProgressionMilestoneBase_SO[0], BuildCoreScene);

            Assert.Equal(1, iCoreSceneBuilds);
            Assert.True(bLoaderAndProgressionLoadedBeforeCoreScene);
            Assert.True(SceneManager.GetSceneByName("PersistentManagers").isLoaded);
            Assert.True(SceneManager.GetSceneByName("GameplayCore").IsValid());
            // The loader scene is unloaded once boot finishes, and only the data database stays
            // loaded, not the milestone one.
            Assert.False(SceneManager.GetSceneByName("GameProgressionLoader").isLoaded);
            Assert.NotNull(GameDatabaseLoader.GetLoadedDatabase(ScriptableObjectDatabaseType.Data));
            Assert.Null(GameDatabaseLoader.GetLoadedDatabase(ScriptableObjectDatabaseType.ProgressionMilestones));
            bool bUnloaded = false;
            // Unloading the persistent managers scene still runs the completion callback, yet the
            // test expects the scene to stay loaded.
            UnitySceneManager.UnloadScene(new AssetReferenceSceneAsset("", new SceneObject("PersistentManagers")), () => bUnloaded = true);
            Assert.True(bUnloaded && SceneManager.GetSceneByName("PersistentManagers").isLoaded);
        }

        [Fact]
        public void InitializationLoadsTheSaveSetsConditionalMilestonesAndReadsItBackAfterARestart()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A"), feather = Milestone("CollectionItem_Feather"), shell = Milestone("CollectionItem_Shell");
            // Met needs a unlocked and unmet needs a locked. Since a is saved as unlocked, met
            // ends unlocked though absent from the file, and unmet ends locked though present in
            // it.
            ProgressionMilestoneBase_SO met = ConditionalMilestone("Milestone_Met", Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a));
            ProgressionMilestoneBase_SO unmet = ConditionalMilestone("Milestone_Unmet", Host.Condition<MilestoneUnlockedCondition>(IsComparer.Not, a));
            Dictionary<string, object> dictSave = s_arSavedSetKeys.ToDictionary(_strKey => _strKey, _strKey => (object)new[] { "Saved" });
            dictSave["RuneTraySeed"] = "4711";
            dictSave["UnlockedProgressionMilestones"] = new[] { a.strGuid, unmet.strGuid, feather.strGuid };
            WriteSaveFile(dictSave);
            List<string> liSteps = new List<string>();
            // Subscribed once before the loop. Restart resets the static event fields, so these
            // two steps are expected only for the first start, while the core scene callback,
            // passed on each boot, shows up twice.
            PlayerProgressionInitializer.OnBeforeLoadProgressionMilestones += () => liSteps.Add($"before milestones, loaded: {ProgressionSaveData.s_bProgressionMilestonesLoaded}");
            // A step ending in False means bCheckAllCollectionItemsUnlocked returned true when the
            // event fired.
            ProgressionSaveData.s_onPlayerProgressionInitialized += () => liSteps.Add($"initialized, uncollected items: {!ProgressionSaveData.bCheckAllCollectionItemsUnlocked()}");

            for (int iStart = 0; iStart < 2; iStart++)
            {
                // Feather and shell are passed as collection items, apart from the three ordinary
                // milestones.
                Host.Boot(new[] { a, met, unmet }, new[] { feather, shell }, () => liSteps.Add("gameplay core"));

                Assert.True(ProgressionSaveData.bHasCollectedArtifact("Saved") && ProgressionSaveData.bHasCollectedPropEntity("Saved") && ProgressionSaveData.bHasCollectedCompanionEntity("Saved")
                    && ProgressionSaveData.bHasCollectedBossEntity("Saved") && ProgressionSaveData.bIsLostSchoolmateRescued("Saved") && ProgressionSaveData.bHasEncounteredDialogueSpeaker("Saved")
                    && ProgressionSaveData.bHasSeenFirstEncounterDialogue("Saved") && ProgressionSaveData.bHasSeenStoryActRecap("Saved") && ProgressionSaveData.bHasCollectedRewardOfAchievement("Saved")
                    && ProgressionSaveData.s_hashCompletedTutorialInputHints.Contains("Saved") && ProgressionSaveData.s_liUnlockedSpells.Contains("Saved")
                    && ProgressionSaveData.bIsNonDefaultCustomizationPieceUnlocked("Saved"));
                Assert.Equal("4711", ProgressionSaveData.GetRuneTraySeed());
                Assert.True(a.bIsUnlocked() && met.bIsUnlocked() && feather.bIsUnlocked());
                Assert.False(unmet.bIsUnlocked() || shell.bIsUnlocked());
                // The file is rewritten after boot: met is added and unmet dropped. Both sides are
                // sorted, so order does not matter.
                Assert.Equal(new[] { a.strGuid, met.strGuid, feather.strGuid }.Order(), SaveFile()["UnlockedProgressionMilestones"].ToObject<string[]>().Order());
                // Shell is never unlocked, so not every collection item is.
                Assert.False(ProgressionSaveData.bCheckAllCollectionItemsUnlocked());
                // Restart keeps the save folder, so the second pass boots from the file the first
                // pass wrote and must reach the same state.
                Restart();
            }

            Assert.Equal(new[] { "before milestones, loaded: False", "initialized, uncollected items: False", "gameplay core", "gameplay core" }, liSteps);
        }

        [Fact]
        public void ConditionalMilestonesFollowTheirConditionsUntilStaticsAreCleared()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A");
            ProgressionMilestoneBase_SO conditional = ConditionalMilestone("Milestone_Conditional", Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a));
            Boot(a, conditional);

            Assert.False(conditional.bIsUnlocked());
            // The conditional reacts to a's changes right away, without another boot.
            a.bAddUnlockable();
            Assert.True(conditional.bIsUnlocked());
            a.bRemoveUnlockable();
            Assert.False(conditional.bIsUnlocked());
            // After the statics are cleared the conditional no longer follows a, so unlocking a
            // leaves it locked.
            PlayerProgressionInitializer.ClearStatics();
            a.bAddUnlockable();
            Assert.False(conditional.bIsUnlocked());
        }

        [Fact]
        public void MilestonesUnlockAndRemoveThroughEachEntryPoint()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A"), b = Milestone("Milestone_B"), feather = Milestone("CollectionItem_Feather");
            ProgressionMilestoneBase_SO conditional = ConditionalMilestone("Milestone_NoConditions");
            Host.Boot(new[] { a, b, conditional }, new[] { feather }, null);
            List<string> liEvents = new List<string>();
            ProgressionSaveData.OnProgressionMilestoneUnlocked += _milestone => liEvents.Add($"+{_milestone.name}");
            ProgressionSaveData.s_onProgressionMilestoneRemoved += _milestone => liEvents.Add($"-{_milestone.name}");
            ProgressionSaveData.OnAllCollectionItemsUnlocked += () => liEvents.Add("all collected");

            Assert.True(ProgressionSaveData.bUnlockProgressionMilestone(a));
            // A repeated unlock and a null milestone both return false and, as the event list
            // shows, raise nothing.
            Assert.False(ProgressionSaveData.bUnlockProgressionMilestone(a) || ProgressionSaveData.bUnlockProgressionMilestone(null));
            // Unlocking through the milestone itself has the same effect as going through
            // ProgressionSaveData, and a stays unlocked.
            Assert.True(b.bAddUnlockable() && b.bIsUnlocked() && ProgressionSaveData.bIsProgressionMilestoneUnlocked(a.strGuid));
            Assert.True(ProgressionSaveData.bRemoveProgressionMilestone(b));
            // Once b is removed, removing it again, removing null and asking b all return false.
            Assert.False(b.bRemoveUnlockable() || ProgressionSaveData.bRemoveProgressionMilestone(null) || b.bIsUnlocked());
            // The debug entry point on a component unlocks the only collection item, so all
            // collected follows its unlock event.
            new GameObject("Debug").AddComponent<PlayerProgressionInitializer>().DebugUnlockProgressionMilestone(feather);

            // Looks milestones up by guid: the condition-free conditional counts as unlocked, the
            // removed b does not, and a guid matching no milestone reports false.
            Assert.True(new ConditionalProgressionMilestoneAssetReference(conditional.strGuid).bIsMilestoneUnlocked());
            Assert.False(new ConditionalProgressionMilestoneAssetReference(b.strGuid).bIsMilestoneUnlocked());
            Assert.False(new ConditionalProgressionMilestoneAssetReference("").bIsMilestoneUnlocked());
            // Only successful changes raise events, in the order they happened.
            Assert.Equal(new[] { "+Milestone_A", "+Milestone_B", "-Milestone_B", "+CollectionItem_Feather", "all collected" }, liEvents);
            // The file holds a, the conditional and feather; b was taken out again.
            Assert.Equal(new[] { a.strGuid, conditional.strGuid, feather.strGuid }.Order(), SaveFile()["UnlockedProgressionMilestones"].ToObject<string[]>().Order());
            // Removal is also written to the console, which GameTest captures in m_log.
            Assert.Contains("[LogProgression] Removed progression milestone Milestone_B.", m_log.ToString());
        }

        [Fact]
        public void EachSavedSetAddsOnceAnswersSavesAndRaisesItsEvent()
        {
            Boot();
            List<string> liEvents = new List<string>();
            ProgressionSaveData.OnArtifactCollected += liEvents.Add;
            ProgressionSaveData.OnPropEntityCollected += liEvents.Add;
            ProgressionSaveData.OnCompanionEntityCollected += liEvents.Add;
            ProgressionSaveData.OnBossEntityCollected += liEvents.Add;
            ProgressionSaveData.s_onLostSchoolmateRescued += liEvents.Add;
            ProgressionSaveData.OnDialogueSpeakerEncountered += liEvents.Add;
            ProgressionSaveData.OnFirstEncounterDialogueSeen += liEvents.Add;
            ProgressionSaveData.OnStoryActRecapSeen += liEvents.Add;
            ProgressionSaveData.OnTutorialInputHintCompleted += liEvents.Add;
            ProgressionSaveData.OnNonDefaultCustomizationPieceUnlocked += liEvents.Add;
            ProgressionSaveData.OnAllNonDefaultCustomizationPiecesUnlocked += () => liEvents.Add("all pieces");
            ProgressionSaveData.s_runeTraySeedChangedEvent += liEvents.Add;
            // Piece is the only locked customization piece, so unlocking it also unlocks all
            // pieces; the expected events put all pieces before Piece.
            ProgressionSaveData.SetLockedNonDefaultCustomizationPiecesAfterLoading(new HashSet<string> { "Piece" });
            (string strKey, string strItem, Action<string> add, Func<string, bool> bHas)[] arSavedSets =
            {
                ("ImprintedArtifacts", "Artifact", ProgressionSaveData.SaveCollectedArtifact, ProgressionSaveData.bHasCollectedArtifact),
                ("ImitatedEntities", "Prop", ProgressionSaveData.SaveCollectedPropEntity, ProgressionSaveData.bHasCollectedPropEntity),
                ("CompaniedEntities", "Companion", ProgressionSaveData.SaveCollectedCompaniedEntity, ProgressionSaveData.bHasCollectedCompanionEntity),
                ("CollectedBossEntities", "Boss", ProgressionSaveData.SaveCollectedBossEntity, ProgressionSaveData.bHasCollectedBossEntity),
                ("RescuedSchoolmates", "Schoolmate", _strGuid => ProgressionSaveData.bRescueLostSchoolmate(_strGuid), ProgressionSaveData.bIsLostSchoolmateRescued),
                ("EncounteredDialogueSpeakers", "Speaker", _strGuid => ProgressionSaveData.bEncounterDialogueSpeaker(_strGuid), ProgressionSaveData.bHasEncounteredDialogueSpeaker),
                ("SeenFirstEncounterDialogues", "Dialogue", _strGuid => ProgressionSaveData.bMarkFirstEncounterDialogueAsSeen(_strGuid), ProgressionSaveData.bHasSeenFirstEncounterDialogue),
                ("SeenStoryActRecaps", "Recap", ProgressionSaveData.AddSeenStoryActRecap, ProgressionSaveData.bHasSeenStoryActRecap),
                ("CollectedAwardRewards", "Achievement", ProgressionSaveData.OnAchievementRewardCollected, ProgressionSaveData.bHasCollectedRewardOfAchievement),
                ("CompletedTutorialInputHints", "Hint", ProgressionSaveData.CompleteTutorialInputHint, ProgressionSaveData.s_hashCompletedTutorialInputHints.Contains),
                ("UnlockedNonDefaultCustomizationPieces", "Piece", _strGuid => { ProgressionSaveData.UnlockNonDefaultCustomizationPiece(_strGuid); ProgressionSaveData.SaveUnlockedCustomizationPieces(); },
                    ProgressionSaveData.bIsNonDefaultCustomizationPieceUnlocked),
            };

            // Each row pairs a save key with an item, its add call and its check. Adding twice
            // checks duplicates: the item must appear once in the file and raise one event. Adds
            // that return a bool are wrapped to fit Action, and the customization piece needs an
            // explicit save call. Achievement rewards have no subscribed event, so Achievement is
            // missing from the expected list.
            foreach ((string strKey, string strItem, Action<string> add, Func<string, bool> bHas) in arSavedSets)
            {
                Assert.False(bHas(strItem));
                add(strItem);
                add(strItem);
                Assert.True(bHas(strItem));
                // After both adds, the file's key holds exactly one entry.
                Assert.Equal(new[] { strItem }, SaveFile()[strKey].ToObject<string[]>());
            }
            ProgressionSaveData.SaveRuneTraySeed("4711");

            // Twelve entries: one for each of the ten subscribed sets, plus all pieces and the
            // rune tray seed.
            Assert.Equal(new[] { "Artifact", "Prop", "Companion", "Boss", "Schoolmate", "Speaker", "Dialogue", "Recap", "Hint", "all pieces", "Piece", "4711" }, liEvents);
            // The recap was added twice but counts once.
            Assert.Equal(1, ProgressionSaveData.iGetSeenStoryActRecaps());
            Assert.Equal("4711", SaveFile()["RuneTraySeed"].ToString());
        }

        [Fact]
        public void MilestoneBasedEnablerFollowsItsRequiredMilestones()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A"), b = Milestone("Milestone_B");
            GameObject door = new GameObject("Door"), sign = new GameObject("Sign");
            WaitForInitialize waited = new WaitForInitialize();
            // Builds an enabler holding a single entry: the object to wait for, the milestones it
            // needs, one extra object to switch, and whether to enable when the milestones are
            // unlocked or when they are not.
            MilestoneBasedEnabler Enabler(bool _bOnlyCheckOnAwake, IWaitForInitialize _waited, ProgressionMilestoneBase_SO[] _arRequired, GameObject _gameObject, bool _bEnableIfUnlocked)
            {
                return Deserializer.AddComponent<MilestoneBasedEnabler>(new GameObject("Enabler"), ("m_bOnlyCheckOnAwake", _bOnlyCheckOnAwake), ("m_arMilestoneBasedEnabledDatas", new[]
                {
                    Deserializer.Set(new MilestoneBasedEnabledData(), ("m_goMilestoneEnabledObject", _waited), ("m_arRequiredProgressionMilestones", _arRequired),
                        ("m_arAdditionalObjects", new[] { _gameObject }), ("m_bEnableIfMilestonesUnlocked", _bEnableIfUnlocked))
                }));
            }
            // Created before boot, checking continuously, and enabling the door only when both a
            // and b are unlocked.
            MilestoneBasedEnabler doorEnabler = Enabler(false, waited, new[] { a, b }, door, true);

            Boot(a, b);
            // Created after boot, checking only on awake, with no object to wait for. Because a is
            // locked at that time, the sign, which is enabled when the milestone is not unlocked,
            // stays active even after a is unlocked later.
            Enabler(true, null, new[] { a }, sign, false);
            // The door keeps its state until the waited object has initialized.
            Assert.True(door.activeSelf);
            waited.Initialize();
            // With a and b locked, both the door and the waited object are disabled.
            Assert.False(door.activeSelf || waited.goMilestoneEnabledObject.activeSelf);
            a.bAddUnlockable();
            Assert.False(door.activeSelf);
            b.bAddUnlockable();
            Assert.True(door.activeSelf && waited.goMilestoneEnabledObject.activeSelf);
            b.bRemoveUnlockable();
            Assert.False(door.activeSelf);
            // A destroyed enabler stops following its milestones, so the door stays off when b is
            // unlocked again.
            UnityEngine.Object.Destroy(doorEnabler);
            b.bAddUnlockable();
            Assert.False(door.activeSelf);
            Assert.True(sign.activeSelf);
        }

        [Fact]
        public void UnlockMilestoneOnAwakeUnlocksOnceTheCoreSceneHasInitialized()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A"), b = Milestone("Milestone_B"), c = Milestone("Milestone_C");
            // Timing is a private nested enum, so the value for the OnStart object is built by
            // reflection.
            object startTiming = Enum.ToObject(typeof(UnlockMilestoneOnAwake).GetNestedType("Timing", System.Reflection.BindingFlags.NonPublic), 1);
            List<string> liUnlocked = new List<string>();
            ProgressionSaveData.OnProgressionMilestoneUnlocked += _milestone => liUnlocked.Add(_milestone.name);
            // Both components are added before boot, and the test expects nothing to unlock until
            // the core scene is up.
            Deserializer.AddComponent<UnlockMilestoneOnAwake>(new GameObject("OnAwake"), ("m_arMilestoneToUnlock", new[] { a }));
            Deserializer.AddComponent<UnlockMilestoneOnAwake>(new GameObject("OnStart"), ("m_eTiming", startTiming), ("m_arMilestoneToUnlock", new[] { b }));

            Assert.Empty(liUnlocked);
            Boot(a, b);
            // Boot unlocks both, the awake one first.
            Assert.Equal(new[] { "Milestone_A", "Milestone_B" }, liUnlocked);
            // With the core scene gone, a new component must wait instead of unlocking c right
            // away.
            SceneManager.UnloadSceneAsync("GameplayCore");
            Deserializer.AddComponent<UnlockMilestoneOnAwake>(new GameObject("AfterSceneSwitch"), ("m_arMilestoneToUnlock", new[] { c }));
            Assert.Equal(2, liUnlocked.Count);
            // Loading the core scene again lets the waiting component unlock c.
            SceneManager.LoadScene("GameplayCore", LoadSceneMode.Additive);
            Assert.Equal("Milestone_C", liUnlocked.Last());
        }

        [Fact]
        public void PlayerResourcesModifyResetCopyAndLogWithTheResourceUIPrefix()
        {
            // Experience, currency and credit start at 10, 20 and 30, as the copy assertion
            // confirms after the changes.
            PlayerResources resources = new PlayerResources(10, 20, 30), copy = new PlayerResources(0, 0, 0);

            resources.ModifyExperience(5);
            resources.ModifyCurrency(-5);
            resources.ModifyCredit(1);
            // Read for every resource type: the three nonzero values are 10+5, 20-5 and 30+1, and
            // the outer two types give 0.
            Assert.Equal(new[] { 0, 15, 15, 31, 0 }, Enum.GetValues<PlayerResources.ResourceType>().Select(resources.iGetResourceAmount));
            // Resetting currency from 15 is logged as a change of -15.
            resources.ResetCurrency();
            copy.CopyFromResourceData(resources);

            // The copy takes all three values, with currency already reset to 0.
            Assert.Equal((15, 0, 31), (copy.iExperience, copy.iCurrency, copy.iCredit));
            // Only currency and credit changes are logged, each with the ResourceUI prefix; the
            // experience change adds no line.
            Assert.Equal(new[] { "[ResourceUI] Modified Currency by -5 to new value 15.", "[ResourceUI] Modified Credit by 1 to new value 31.", "[ResourceUI] Modified Currency by -15 to new value 0." },
                m_log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void MilestoneNamesFallBackWhereNothingIsLocalized()
        {
            // Boss_Name has text, Feather_Name has an empty one, and the description key Missing
            // has no entry.
            LocalizedString.AddTableEntry("Milestones", "Boss_Name", "Final Boss");
            LocalizedString.AddTableEntry("Milestones", "Feather_Name", "");
            ProgressionMilestoneBase_SO localized = Host.CreateMilestone<ProgressionMilestoneBase_SO>("Milestone_Boss", ("m_strName", "Boss"), ("m_strDescription", "Beat the boss"),
                ("m_localizedName", new LocalizedString("Milestones", "Boss_Name")), ("m_localizedDescription", new LocalizedString("Milestones", "Missing")));
            ProgressionMilestoneBase_SO plain = Host.CreateMilestone<ProgressionMilestoneBase_SO>("CollectionItem_Feather", ("m_strName", "Feather"), ("m_strDescription", "Light"),
                ("m_localizedName", new LocalizedString("Milestones", "Feather_Name")), ("m_localizedDescription", new LocalizedString()));

            // The display name stays the plain name in both cases. The localized name is used when
            // its entry has text, and the description falls back to the plain text when its key is
            // missing.
            Assert.Equal(("Boss", "Final Boss", "Beat the boss"), (localized.strUnlockableDisplayName, localized.strGetName(), localized.strGetDescription()));
            // An empty entry and an empty LocalizedString both fall back to the plain name and
            // description.
            Assert.Equal(("Feather", "Feather", "Light"), (plain.strUnlockableDisplayName, plain.strGetName(), plain.strGetDescription()));
        }
    }
}
