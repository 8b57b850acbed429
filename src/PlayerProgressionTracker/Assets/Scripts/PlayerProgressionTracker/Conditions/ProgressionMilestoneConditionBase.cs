/*
 * Concrete progression conditions, each testing one piece of game state against the comparer and
 * compare value held by its base class: milestone unlock state, a bool variable asset, a lifetime
 * stat, pursuit points for a medal, co-op mode, connected joystick count and the rune tray seed.
 * Each class works out its result on demand in bGetConditionMetStateInternal, or per element in
 * bCheckCollectionElement. Its StartEventListener and StopEventListener attach and detach one
 * handler to the events that signal a change in that state. Every handler ignores its event
 * arguments and calls UpdateEventBasedConditionMetState so the base re-evaluates. Stop must detach
 * exactly what Start attached, or the condition keeps reacting after it is stopped.
 */
using ELLEDEX.DataConditions;
using WelroRix.Unity;
using WelroRix.Unity.ScriptableObjectVariables;
using System;
using UnityEngine;

namespace ELLEDEX.PlayerProgression.Conditions
{
    /// <summary>
    /// Evaluates one milestone of the base class's collection at a time with the Is/Not comparer.
    /// </summary>
    public class MilestoneCollectionUnlockedCondition : ProgressionCollectionConditionBase<GenericDataConditionComparers.IsComparer, ProgressionMilestoneBase_SO>
    {
        protected override bool bNeedsEventListenerTarget { get { return false; } }

        protected override bool bCheckCollectionElement(ProgressionMilestoneBase_SO _checkValue)
        {
            // A null element passes under both Is and Not, so an empty slot never fails the check.
            if (_checkValue == null)
                return true;

            // Is passes when ProgressionSaveData reports the milestone unlocked, and Not passes
            // when it does not; any other enum value throws NotImplementedException instead of
            // quietly failing.
            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.IsComparer.Is:
                    return ProgressionSaveData.bIsProgressionMilestoneUnlocked(_checkValue);
                case GenericDataConditionComparers.IsComparer.Not:
                    return !ProgressionSaveData.bIsProgressionMilestoneUnlocked(_checkValue);
                default:
                    throw new NotImplementedException();
            }
        }

        protected override void StartEventListener()
        {
            // Unlocking and removing a milestone can each flip the result, so both events are
            // subscribed, and StopEventListener detaches the same handler from the same two
            // events.
            ProgressionSaveData.OnProgressionMilestoneUnlocked += OnProgressionMilestoneStateChanged;
            ProgressionSaveData.s_onProgressionMilestoneRemoved += OnProgressionMilestoneStateChanged;
        }

        /// <summary>
        /// The changed milestone is ignored, so any milestone change re-evaluates the whole
        /// condition, even one outside this collection.
        /// </summary>
        private void OnProgressionMilestoneStateChanged(ProgressionMilestoneBase_SO _progressionMilestone) => UpdateEventBasedConditionMetState();

        protected override void StopEventListener()
        {
            ProgressionSaveData.OnProgressionMilestoneUnlocked -= OnProgressionMilestoneStateChanged;
            ProgressionSaveData.s_onProgressionMilestoneRemoved -= OnProgressionMilestoneStateChanged;
        }
    }

    /// <summary>
    /// Reads the current bValue of a BoolVariable_SO asset; Not inverts it.
    /// </summary>
    public class BoolVariableCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.IsComparer, BoolVariable_SO>
    {
        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            // An unassigned variable asset counts as met under either comparer.
            if (m_eTCompareValue == null)
                return true;

            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.IsComparer.Is:
                    return m_eTCompareValue.bValue;
                case GenericDataConditionComparers.IsComparer.Not:
                    return !m_eTCompareValue.bValue;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// No change event is subscribed, so a change to the variable does not call
        /// UpdateEventBasedConditionMetState; the result is only current when it is evaluated
        /// directly.
        /// </summary>
        protected override void StartEventListener()
        {
            
        }

        protected override void StopEventListener()
        {
 
        }
    }

    /// <summary>
    /// Single-milestone form of the collection check: the milestone to test is the compare value
    /// itself.
    /// </summary>
    public class MilestoneUnlockedCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.IsComparer, ProgressionMilestoneBase_SO>
    {
        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            // An unassigned milestone counts as met under both Is and Not.
            if (m_eTCompareValue == null)
                return true;

            bool bIsTarget = false;
            // Same Is/Not mapping as the collection condition, with the answer stored in
            // bIsTarget; unknown comparers throw.
            switch(m_eTComparer)
            {
                case GenericDataConditionComparers.IsComparer.Is:
                    bIsTarget = ProgressionSaveData.bIsProgressionMilestoneUnlocked(m_eTCompareValue);
                    break;
                case GenericDataConditionComparers.IsComparer.Not:
                    bIsTarget = !ProgressionSaveData.bIsProgressionMilestoneUnlocked(m_eTCompareValue);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return bIsTarget;
        }

        protected override void StartEventListener()
        {
            ProgressionSaveData.OnProgressionMilestoneUnlocked += OnProgressionMilestoneStateChanged;
            ProgressionSaveData.s_onProgressionMilestoneRemoved += OnProgressionMilestoneStateChanged;
        }

        private void OnProgressionMilestoneStateChanged(ProgressionMilestoneBase_SO _progressionMilestone) => UpdateEventBasedConditionMetState();

        protected override void StopEventListener()
        {
            ProgressionSaveData.OnProgressionMilestoneUnlocked -= OnProgressionMilestoneStateChanged;
            ProgressionSaveData.s_onProgressionMilestoneRemoved -= OnProgressionMilestoneStateChanged;
        }
    }

    /// <summary>
    /// Compares the lifetime value of m_stat with the configured integer; for example, a stat of 12
    /// with GreaterThan 10 is met, while Equal 10 is not.
    /// </summary>
    public class StatCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.NumericComparer, int>
    {
        [SerializeField] private StatTrackingSystem.GameplayStat_SO m_stat;

        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            // The value is read fresh from StatTracker.Instance's lifetime stats on every
            // evaluation, not cached here.
            int iCurrentStatValue = StatTrackingSystem.StatTracker.Instance.LifeTimeStats.iGetStatValue(m_stat);

            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.NumericComparer.LessThan:
                    if (iCurrentStatValue < m_eTCompareValue)
                        return true;
                    else
                        return false;

                case GenericDataConditionComparers.NumericComparer.Equal:
                    if (iCurrentStatValue == m_eTCompareValue)
                        return true;
                    else
                        return false;

                case GenericDataConditionComparers.NumericComparer.GreaterThan:
                    if (iCurrentStatValue > m_eTCompareValue)
                        return true;
                    else
                        return false;

                // An unhandled numeric comparer yields false rather than throwing, unlike the
                // Is/Not conditions above.
                default:
                    return false;
            }
        }

        protected override void StartEventListener()
        {
            // StatTracker.Instance is reached both here and in StopEventListener, so both need the
            // tracker to exist when they are called.
            StatTrackingSystem.StatTracker.Instance.OnLifetimeStackTrackingDataUpdated += OnLifetimeStatsUpdated;
        }

        /// <summary>
        /// The passed stats and discard flag are ignored; the re-evaluation reads LifeTimeStats
        /// again.
        /// </summary>
        private void OnLifetimeStatsUpdated(StatTrackingSystem.StatTrackingData _runtimeStats, bool _bDiscardStats)
        {
            UpdateEventBasedConditionMetState();
        }

        protected override void StopEventListener()
        {
            StatTrackingSystem.StatTracker.Instance.OnLifetimeStackTrackingDataUpdated -= OnLifetimeStatsUpdated;
        }
    }

    /// <summary>
    /// Compares the pursuit points earned for m_medal with the configured integer; for example, 40
    /// earned points with LessThan 50 is met.
    /// </summary>
    public class PursuitPointsEarnedCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.NumericComparer, int>
    {
        [SerializeField] private StatTrackingSystem.MedalBase_SO m_medal;

        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            // The medal asset computes its own earned points; nothing is stored on this condition.
            int iCurPPForMedale = m_medal.iGetEarnedPursuitPointsForMedal();

            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.NumericComparer.LessThan:
                    if (iCurPPForMedale < m_eTCompareValue)
                        return true;
                    else
                        return false;

                case GenericDataConditionComparers.NumericComparer.Equal:
                    if (iCurPPForMedale == m_eTCompareValue)
                        return true;
                    else
                        return false;

                case GenericDataConditionComparers.NumericComparer.GreaterThan:
                    if (iCurPPForMedale > m_eTCompareValue)
                        return true;
                    else
                        return false;

                default:
                    return false;
            }
        }

        protected override void StartEventListener()
        {
            // Subscribes to the lifetime-stats update event from the stat tracker, so the points
            // are rechecked after each such update.
            StatTrackingSystem.StatTracker.Instance.OnLifetimeStackTrackingDataUpdated += OnLifetimeStatsUpdated;
        }

        private void OnLifetimeStatsUpdated(StatTrackingSystem.StatTrackingData _runtimeStats, bool _bDiscardStats)
        {
            UpdateEventBasedConditionMetState();
        }

        protected override void StopEventListener()
        {
            StatTrackingSystem.StatTracker.Instance.OnLifetimeStackTrackingDataUpdated -= OnLifetimeStatsUpdated;
        }
    }

    /// <summary>
    /// The comparer type is VoidComparer and is never read; the bool compare value alone decides
    /// the result.
    /// </summary>
    public class CoopEnabledCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.VoidComparer, bool>
    {
        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            // Met when the current co-op flag equals the compare value; for example, a compare
            // value of false is met while not playing co-op.
            return GameState.GameStateManager.bPlayingCoop == m_eTCompareValue;
        }

        protected override void StartEventListener()
        {
            GameState.GameStateManager.OnCoopModeChanged += OnCoopModeChanged;
        }

        /// <summary>
        /// The new mode passed by the event is ignored; evaluation reads bPlayingCoop again.
        /// </summary>
        private void OnCoopModeChanged(bool obj) => UpdateEventBasedConditionMetState();

        protected override void StopEventListener()
        {
            GameState.GameStateManager.OnCoopModeChanged -= OnCoopModeChanged;
        }
    }

    /// <summary>
    /// Compares the number of joysticks Rewired reports with the configured integer; for example,
    /// two joysticks with GreaterThan 1 is met, and with Equal 1 is not.
    /// </summary>
    public class JoysticksConnectedCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.NumericComparer, int>
    {
        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.NumericComparer.LessThan:
                    // joystickCount is read at evaluation time, so the result reflects whatever is
                    // connected at that moment.
                    return Rewired.ReInput.controllers.joystickCount < m_eTCompareValue;

                case GenericDataConditionComparers.NumericComparer.Equal:
                    return Rewired.ReInput.controllers.joystickCount == m_eTCompareValue;

                case GenericDataConditionComparers.NumericComparer.GreaterThan:
                    return Rewired.ReInput.controllers.joystickCount > m_eTCompareValue;

                // Unknown comparers yield false.
                default:
                    return false;
            }
        }

        protected override void StartEventListener()
        {
            // Connect and disconnect both change the count, so one handler serves both events, and
            // both are removed in StopEventListener.
            Rewired.ReInput.ControllerConnectedEvent += OnConnectedControllersChanged;
            Rewired.ReInput.ControllerDisconnectedEvent += OnConnectedControllersChanged;
        }

        private void OnConnectedControllersChanged(Rewired.ControllerStatusChangedEventArgs obj) => UpdateEventBasedConditionMetState();

        protected override void StopEventListener()
        {
            Rewired.ReInput.ControllerConnectedEvent -= OnConnectedControllersChanged;
            Rewired.ReInput.ControllerDisconnectedEvent -= OnConnectedControllersChanged;
        }
    }

    /// <summary>
    /// The compare value type is VoidComparer and is never read; only Has or DoesNot decides the
    /// result.
    /// </summary>
    public class SeedTrayCondition : ProgressionMilestoneDataConditionBase<GenericDataConditionComparers.HasComparer, GenericDataConditionComparers.VoidComparer>
    {
        protected override bool bGetConditionMetStateInternal(PlayerProgressionConditionMockClass _checkTarget, PlayerProgressionConditionMockClass _checkSource = null)
        {
            switch (m_eTComparer)
            {
                case GenericDataConditionComparers.HasComparer.Has:
                    // Has is met when the stored rune tray seed string is neither null nor empty,
                    // and DoesNot is met when it is null or empty.
                    return !string.IsNullOrEmpty(ProgressionSaveData.s_strRuneTraySeed);
                case GenericDataConditionComparers.HasComparer.DoesNot:
                    return string.IsNullOrEmpty(ProgressionSaveData.s_strRuneTraySeed);
                default:
                    return false;
            }
        }

        protected override void StartEventListener()
        {
            ProgressionSaveData.s_runeTraySeedChangedEvent += OnRuneTraySeedChangedEvent;
        }

        /// <summary>
        /// The new seed passed by the event is ignored; evaluation reads s_strRuneTraySeed again.
        /// </summary>
        private void OnRuneTraySeedChangedEvent(string obj) => UpdateEventBasedConditionMetState();

        protected override void StopEventListener()
        {
            // Detaches the same handler attached in StartEventListener, so seed changes stop
            // reaching this condition.
            ProgressionSaveData.s_runeTraySeedChangedEvent -= OnRuneTraySeedChangedEvent;
        }
    }
}
