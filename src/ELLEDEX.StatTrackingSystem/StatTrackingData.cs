/*
 * Integer stat totals keyed by stat asset; a stat that was never added reads as zero.
 */
using System.Collections.Generic;

namespace ELLEDEX.StatTrackingSystem
{
    public class StatTrackingData
    {
        private readonly Dictionary<GameplayStat_SO, int> m_dictStatValues = new Dictionary<GameplayStat_SO, int>();

        public int iGetStatValue(GameplayStat_SO _stat)
        {
            return m_dictStatValues.GetValueOrDefault(_stat);
        }

        public void AddStatValue(GameplayStat_SO _stat, int _iAmount)
        {
            // The amount is added to the current value, so adding 5 to an unseen stat stores 5.
            m_dictStatValues[_stat] = iGetStatValue(_stat) + _iAmount;
        }

        public void AddStats(StatTrackingData _stats)
        {
            // Merges another set by adding each of its values to this one.
            foreach (KeyValuePair<GameplayStat_SO, int> kvp in _stats.m_dictStatValues)
                AddStatValue(kvp.Key, kvp.Value);
        }
    }
}
