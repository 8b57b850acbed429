// Stand-in for Addressables' AssetReference: a reference to an asset by its GUID.
using System;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        public string AssetGUID { get; }

        public AssetReference(string guid)
        {
            AssetGUID = guid;
        }

        public bool RuntimeKeyIsValid() => Guid.TryParse(AssetGUID, out _);
    }
}
