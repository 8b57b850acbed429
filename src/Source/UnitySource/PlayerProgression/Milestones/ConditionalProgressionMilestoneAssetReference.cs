/*
 * Addressable reference to a conditional milestone asset. It reports the milestone unlocked only
 * when its runtime key is valid and the save data lists its GUID.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace ELLEDEX.PlayerProgression
{
    [System.Serializable]
    public class ConditionalProgressionMilestoneAssetReference : AssetReferenceT<ProgressionMilestoneConditional_SO>
    {
        public ConditionalProgressionMilestoneAssetReference(string guid) : base(guid)
        {
        }

        public bool bIsMilestoneUnlocked()
        {
            return RuntimeKeyIsValid() && ProgressionSaveData.bIsProgressionMilestoneUnlocked(this.AssetGUID);
        }
    }
}
