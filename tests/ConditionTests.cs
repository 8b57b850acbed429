using System.Collections.Generic;
using ELLEDEX.Example;
using ELLEDEX.GameState;
using ELLEDEX.PlayerProgression;
using ELLEDEX.PlayerProgression.Conditions;
using ELLEDEX.ProgressionMilestoneSystem;
using ELLEDEX.StatTrackingSystem;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using WelroRix.Unity.ScriptableObjectVariables;
using Xunit;
using static ELLEDEX.DataConditions.GenericDataConditionComparers;

namespace ELLEDEX.Tests
{
    public class ConditionTests : GameTest
    {
        [Fact]
        public void MilestoneConditionsFollowUnlocksAndRemovals()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A"), b = Milestone("Milestone_B");
            Boot(a, b);
            List<bool> isA = Follow(Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a)));
            List<bool> notA = Follow(Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Not, a)));
            List<bool> allUnlocked = Follow(Host.ConditionList(Host.Condition<MilestoneCollectionUnlockedCondition>(IsComparer.Is, new[] { a, null, b })));
            List<bool> noneUnlocked = Follow(Host.ConditionList(Host.Condition<MilestoneCollectionUnlockedCondition>(IsComparer.Not, new[] { a, b })));

            a.bAddUnlockable();
            b.bAddUnlockable();
            a.bRemoveUnlockable();

            Assert.Equal(new[] { false, true, false }, isA);
            Assert.Equal(new[] { true, false, true }, notA);
            Assert.Equal(new[] { false, true, false }, allUnlocked);
            Assert.Equal(new[] { true, false }, noneUnlocked);
            Assert.True(Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is)).bUpdateConditionStates());
        }

        [Fact]
        public void BoolVariableConditionComparesTheVariable()
        {
            BoolVariable_SO variable = new BoolVariable_SO();
            ProgressionMilestoneDataConditionList isTrue = Host.ConditionList(Host.Condition<BoolVariableCondition>(IsComparer.Is, variable));
            ProgressionMilestoneDataConditionList isFalse = Host.ConditionList(Host.Condition<BoolVariableCondition>(IsComparer.Not, variable));

            Assert.False(isTrue.bUpdateConditionStates());
            Assert.True(isFalse.bUpdateConditionStates());
            variable.bValue = true;
            Assert.True(isTrue.bUpdateConditionStates());
            Assert.False(isFalse.bUpdateConditionStates());
            Assert.True(Host.ConditionList(Host.Condition<BoolVariableCondition>(IsComparer.Not)).bUpdateConditionStates());
        }

        [Fact]
        public void StatAndPursuitPointConditionsFollowTheLifetimeStats()
        {
            Boot();
            GameplayStat_SO kills = new GameplayStat_SO();
            MedalBase_SO medal = Deserializer.Set(new MedalBase_SO(), ("m_stat", kills), ("m_arPursuitPointThresholds", new[] { 5, 10, 20 }));
            List<bool> StatCondition(NumericComparer _eComparer) => Follow(Host.ConditionList(Deserializer.Set(Host.Condition<StatCondition>(_eComparer, 10), ("m_stat", kills))));
            List<bool> PointsCondition(NumericComparer _eComparer) => Follow(Host.ConditionList(Deserializer.Set(Host.Condition<PursuitPointsEarnedCondition>(_eComparer, 2), ("m_medal", medal))));
            List<bool> fewerKills = StatCondition(NumericComparer.LessThan), equalKills = StatCondition(NumericComparer.Equal), moreKills = StatCondition(NumericComparer.GreaterThan);
            List<bool> fewerPoints = PointsCondition(NumericComparer.LessThan), equalPoints = PointsCondition(NumericComparer.Equal), morePoints = PointsCondition(NumericComparer.GreaterThan);
            StatTrackingData run = new StatTrackingData();
            run.AddStatValue(kills, 10);

            StatTracker.Instance.UpdateLifetimeStats(run, true);
            StatTracker.Instance.UpdateLifetimeStats(run, false);
            StatTracker.Instance.UpdateLifetimeStats(run, false);

            Assert.Equal(20, StatTracker.Instance.LifeTimeStats.iGetStatValue(kills));
            Assert.Equal(new[] { true, false }, fewerKills);
            Assert.Equal(new[] { false, true, false }, equalKills);
            Assert.Equal(new[] { false, true }, moreKills);
            Assert.Equal(new[] { true, false }, fewerPoints);
            Assert.Equal(new[] { false, true, false }, equalPoints);
            Assert.Equal(new[] { false, true }, morePoints);
        }

        [Fact]
        public void CoopJoystickAndSeedTrayConditionsFollowTheirSources()
        {
            Boot();
            List<bool> coop = Follow(Host.ConditionList(Host.Condition<CoopEnabledCondition>(default(VoidComparer), true)));
            List<bool> noJoystick = Follow(Host.ConditionList(Host.Condition<JoysticksConnectedCondition>(NumericComparer.LessThan, 1)));
            List<bool> oneJoystick = Follow(Host.ConditionList(Host.Condition<JoysticksConnectedCondition>(NumericComparer.Equal, 1)));
            List<bool> twoJoysticks = Follow(Host.ConditionList(Host.Condition<JoysticksConnectedCondition>(NumericComparer.GreaterThan, 1)));
            List<bool> hasSeed = Follow(Host.ConditionList(Host.Condition<SeedTrayCondition>(HasComparer.Has)));
            List<bool> noSeed = Follow(Host.ConditionList(Host.Condition<SeedTrayCondition>(HasComparer.DoesNot)));

            GameStateManager.SetCoopMode(true);
            GameStateManager.SetCoopMode(false);
            ReInput.SetJoystickConnected(true);
            ReInput.SetJoystickConnected(true);
            ReInput.SetJoystickConnected(false);
            ProgressionSaveData.SaveRuneTraySeed("4711");

            Assert.Equal(new[] { false, true, false }, coop);
            Assert.Equal(new[] { true, false }, noJoystick);
            Assert.Equal(new[] { false, true, false, true }, oneJoystick);
            Assert.Equal(new[] { false, true, false }, twoJoysticks);
            Assert.Equal(new[] { false, true }, hasSeed);
            Assert.Equal(new[] { true, false }, noSeed);
        }

        [Fact]
        public void ConditionListAnswersFollowsPollsAndCopies()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A");
            Boot(a);
            ProgressionMilestoneDataConditionList eventBased = Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a));
            ProgressionMilestoneDataConditionList polled = Deserializer.Set(new ProgressionMilestoneDataConditionList(false), ("m_arConditions", new IProgressionMilestoneDataCondition[] { Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a) }));
            ProgressionMilestoneDataConditionList copy = new ProgressionMilestoneDataConditionList(polled);
            List<bool> eventChanges = Follow(eventBased), polledChanges = Follow(polled), copyChanges = Follow(copy);

            Assert.True(new ProgressionMilestoneDataConditionList().bUpdateConditionStates());
            a.bAddUnlockable();
            Assert.True(copy.bCheckProgressionConditions());
            Assert.Equal(new[] { false }, polledChanges);
            Assert.Equal(new[] { false }, copyChanges);
            polled.OnUpdate(0.1f);
            copy.OnUpdate(0.1f);
            Assert.Equal(new[] { false, true }, polledChanges);
            Assert.Equal(new[] { false, true }, copyChanges);

            eventBased.DisableEventBasedConditionStateChange();
            a.bRemoveUnlockable();
            Assert.False(eventBased.bEnableEventBasedConditionStateChange());
            a.bAddUnlockable();
            eventBased.Dispose();
            a.bRemoveUnlockable();
            Assert.Equal(new[] { false, true, true }, eventChanges);

            polled.InitializeConditions();
            polled.OnUpdate(0.1f);
            Assert.Equal(new[] { false, true }, polledChanges);
        }

        [Fact]
        public void ConditionBasedEnablerSetsItsObjectsByItsConditions()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A");
            Boot(a);
            GameObject shown = new GameObject("Shown"), hidden = new GameObject("Hidden"), manual = new GameObject("Manual");
            ConditionBasedEnablerData Data(GameObject _gameObject, bool _bTargetState) => Deserializer.Set(new ConditionBasedEnablerData(), ("m_gameObject", _gameObject), ("m_bTargetObjectState", _bTargetState));
            WaitForInitialize waited = new WaitForInitialize();
            ConditionBasedEnabler enabler = Deserializer.AddComponent<ConditionBasedEnabler>(new GameObject("Enabler"),
                ("m_arWaitForInitializers", new IWaitForInitialize[] { waited, null }),
                ("m_conditionList", Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a))),
                ("m_arObjectDatas", new[] { Data(shown, true), Data(hidden, false) }));
            ConditionBasedEnabler manualEnabler = Deserializer.AddComponent<ConditionBasedEnabler>(new GameObject("ManualEnabler"),
                ("m_bManuallyInvokeConditionCheck", true), ("m_arObjectDatas", new[] { Data(manual, false) }));

            Assert.True(shown.activeSelf);
            waited.Initialize();
            Assert.False(shown.activeSelf);
            Assert.True(hidden.activeSelf);
            a.bAddUnlockable();
            Assert.True(shown.activeSelf);
            Assert.False(hidden.activeSelf);
            Object.Destroy(enabler);
            a.bRemoveUnlockable();
            Assert.True(shown.activeSelf);

            Assert.True(manual.activeSelf);
            manualEnabler.CheckConditions();
            Assert.False(manual.activeSelf);
        }

        [Fact]
        public void ConditionBasedEventInvokerInvokesWhenTheConditionsMatch()
        {
            ProgressionMilestoneBase_SO a = Milestone("Milestone_A");
            List<string> liInvoked = new List<string>();
            ConditionBasedEventData Data(bool _bMatchConditionState, string _strInvoked)
            {
                UnityEvent unityEvent = new UnityEvent();
                unityEvent.AddListener(() => liInvoked.Add(_strInvoked));
                return Deserializer.Set(new ConditionBasedEventData(), ("m_bMatchConditionState", _bMatchConditionState), ("m_event", unityEvent),
                    ("m_conditionList", Host.ConditionList(Host.Condition<MilestoneUnlockedCondition>(IsComparer.Is, a))));
            }
            Deserializer.AddComponent<ConditionBasedEventInvoker>(new GameObject("Invoker"), ("m_arDatas", new[] { Data(true, "met"), Data(false, "not met") }));
            Deserializer.AddComponent<ConditionBasedEventInvoker>(new GameObject("OnceInvoker"), ("m_bOnlyCheckOnAwake", true), ("m_arDatas", new[] { Data(false, "once not met") }));
            WaitForInitialize waited = new WaitForInitialize();
            Deserializer.AddComponent<ConditionBasedEventInvoker>(new GameObject("WaitingOnceInvoker"), ("m_bOnlyCheckOnAwake", true),
                ("m_arDatas", new[] { Deserializer.Set(Data(false, "waited once not met"), ("m_arWaitForInitializers", new IWaitForInitialize[] { waited })) }));

            Assert.Empty(liInvoked);
            Boot(a);
            waited.Initialize();
            a.bAddUnlockable();
            a.bRemoveUnlockable();

            Assert.Equal(new[] { "not met", "once not met", "waited once not met", "met", "not met" }, liInvoked);
        }
    }
}
