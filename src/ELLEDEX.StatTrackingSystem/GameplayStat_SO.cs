/*
 * An empty asset type whose instances serve as keys for stat values.
 */
using UnityEngine;

namespace ELLEDEX.StatTrackingSystem
{
    [CreateAssetMenu(fileName = "GameplayStat", menuName = "StatTracking/GameplayStat")]
    public class GameplayStat_SO : ScriptableObject
    {
    }
}
