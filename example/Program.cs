// The example: a save folder as its argument, a few milestones, and a gameplay-core scene with one of each
// progression component. It boots the game as Unity would and prints what the progression then holds.
using System;
using System.IO;
using ELLEDEX.DataConditions;
using ELLEDEX.PlayerProgression;
using ELLEDEX.PlayerProgression.Conditions;
using ELLEDEX.ProgressionMilestoneSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace ELLEDEX.Example
{
    public static class Program
    {
        public static void Main(string[] _arArgs)
        {
            // The save folder is the first argument, or an "ELLEDEX" folder under the temp path.
            // SaveLoadManager reads its save file from here on Awake, so running again with the
            // same folder starts from the saved progress.
            Application.persistentDataPath = _arArgs.Length > 0 ? _arArgs[0] : Path.Combine(Path.GetTempPath(), "ELLEDEX");

            ProgressionMilestoneBase_SO tutorial = Host.CreateMilestone<ProgressionMilestoneBase_SO>("Milestone_Tutorial");
            ProgressionMilestoneBase_SO firstBoss = Host.CreateMilestone<ProgressionMilestoneBase_SO>("Milestone_FirstBoss");
            // Veteran is the conditional milestone: its unlock condition list holds one check,
            // that tutorial is unlocked.
            ProgressionMilestoneBase_SO veteran = Host.CreateMilestone<ProgressionMilestoneConditional_SO>("Milestone_Veteran",
                ("m_liUnlockCondition", Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(GenericDataConditionComparers.IsComparer.Is, tutorial))));
            // Feather and shell are the collection milestones, and Boot gives them the collection
            // label.
            ProgressionMilestoneBase_SO feather = Host.CreateMilestone<ProgressionMilestoneBase_SO>("CollectionItem_Feather");
            ProgressionMilestoneBase_SO shell = Host.CreateMilestone<ProgressionMilestoneBase_SO>("CollectionItem_Shell");

            // This lambda runs when the GameplayCore scene is built, so the objects it creates are
            // that scene's root objects, which the last loop prints.
            Host.Boot(new[] { tutorial, firstBoss, veteran }, new[] { feather, shell }, () =>
            {
                // Only tutorial and feather are listed here; firstBoss and shell appear in no
                // component of this scene.
                Deserializer.AddComponent<UnlockMilestoneOnAwake>(new GameObject("TutorialTrigger"), ("m_arMilestoneToUnlock", new[] { tutorial, feather }));
                GameObject tutorialSign = new GameObject("TutorialSign");
                // TutorialSign is the object this enabler handles, tied to tutorial being
                // unlocked, with m_bEnableIfMilestonesUnlocked set to true.
                Deserializer.AddComponent<MilestoneBasedEnabler>(new GameObject("TutorialSignEnabler"), ("m_arMilestoneBasedEnabledDatas", new[]
                {
                    Deserializer.Set(new MilestoneBasedEnabledData(), ("m_arRequiredProgressionMilestones", new[] { tutorial }), ("m_arAdditionalObjects", new[] { tutorialSign }), ("m_bEnableIfMilestonesUnlocked", true))
                }));
                GameObject veteranDoor = new GameObject("VeteranDoor");
                // VeteranDoor is tied through a condition list to veteran being unlocked.
                Deserializer.AddComponent<ConditionBasedEnabler>(new GameObject("VeteranDoorEnabler"),
                    ("m_conditionList", Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(GenericDataConditionComparers.IsComparer.Is, veteran))),
                    ("m_arObjectDatas", new[] { Deserializer.Set(new ConditionBasedEnablerData(), ("m_gameObject", veteranDoor)) }));
                UnityEvent plantSeed = new UnityEvent();
                plantSeed.AddListener(() => ProgressionSaveData.SaveRuneTraySeed("4711"));
                // The event is guarded by SeedTrayCondition with the DoesNot comparer and no
                // compare value, and its listener saves a fixed seed.
                Deserializer.AddComponent<ConditionBasedEventInvoker>(new GameObject("RuneTray"), ("m_arDatas", new[]
                {
                    Deserializer.Set(new ConditionBasedEventData(), ("m_event", plantSeed),
                        ("m_conditionList", Host.ConditionList(Host.Condition<SeedTrayCondition>(GenericDataConditionComparers.HasComparer.DoesNot))))
                }));
            });

            // Everything below is read after Boot returns.
            Console.WriteLine($"Rune tray seed: {ProgressionSaveData.GetRuneTraySeed()}");
            foreach (ProgressionMilestoneBase_SO milestone in new[] { tutorial, firstBoss, veteran, feather, shell })
                Console.WriteLine($"{milestone.name} ({milestone.strGuid}): {(milestone.bIsUnlocked() ? "unlocked" : "locked")}");
            Console.WriteLine($"All collection items unlocked: {ProgressionSaveData.bCheckAllCollectionItemsUnlocked()}");
            // This prints activeSelf for each root object of GameplayCore, including TutorialSign
            // and VeteranDoor.
            foreach (GameObject gameObject in SceneManager.GetSceneByName("GameplayCore").GetRootGameObjects())
                Console.WriteLine($"{gameObject.name} active: {gameObject.activeSelf}");
        }
    }
}
