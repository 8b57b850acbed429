/*
 * A medal earns pursuit points from one stat's lifetime value.
 */
using System;
using UnityEngine;

namespace ELLEDEX.StatTrackingSystem
{
    [CreateAssetMenu(fileName = "Medal", menuName = "StatTracking/Medal")]
    public class MedalBase_SO : ScriptableObject
    {
        [SerializeField]
        private GameplayStat_SO m_stat;
        [SerializeField, Tooltip("Each threshold that the lifetime value of the stat reaches earns one pursuit point.")]
        private int[] m_arPursuitPointThresholds = new int[0];

        public int iGetEarnedPursuitPointsForMedal()
        {
            int iStatValue = StatTracker.Instance.LifeTimeStats.iGetStatValue(m_stat);
            // Counts the thresholds at or below the value, in any order. For example, thresholds
            // {10, 50, 100} with a value of 50 give 2.
            return Array.FindAll(m_arPursuitPointThresholds, _iThreshold => iStatValue >= _iThreshold).Length;
        }
    }
}
