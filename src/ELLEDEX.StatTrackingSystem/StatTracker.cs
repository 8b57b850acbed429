using System;
using LB_Utility.Singletons;

namespace ELLEDEX.StatTrackingSystem
{
    public class StatTracker : Singleton<StatTracker>
    {
        public event Action<StatTrackingData, bool> OnLifetimeStackTrackingDataUpdated;

        public StatTrackingData LifeTimeStats { get; } = new StatTrackingData();

        /// <summary>Adds the stats of a finished run to the lifetime stats, unless they are discarded.</summary>
        public void UpdateLifetimeStats(StatTrackingData _runtimeStats, bool _bDiscardStats)
        {
            if (!_bDiscardStats)
                LifeTimeStats.AddStats(_runtimeStats);

            OnLifetimeStackTrackingDataUpdated?.Invoke(_runtimeStats, _bDiscardStats);
        }
    }
}
