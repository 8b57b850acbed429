/*
 * Contract for things a player can unlock, exposing a display name and description, plus methods
 * to add, remove, or query unlock state.
 */
using WelroRix.Unity;
using ELLEDEX.Database;
using ELLEDEX.Loca;
using ELLEDEX.StatTrackingSystem;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.AddressableAssets;
using ELLEDEX.ProgressionMilestoneSystem;

namespace ELLEDEX.PlayerProgression
{
    public interface IProgressionUnlockable
    {
        string strUnlockableDisplayName { get; }
        string strUnlockableDescription { get; }
        bool bAddUnlockable();
        bool bRemoveUnlockable();
        bool bIsUnlocked();
    }
}
