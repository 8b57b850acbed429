// Stand-in for Addressables' AssetReferenceT<T>: a reference to an asset by its GUID.
using System;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReferenceT<TObject>
    {
        public string AssetGUID { get; }

        public AssetReferenceT(string guid)
        {
            AssetGUID = guid;
        }

        public bool RuntimeKeyIsValid() => Guid.TryParse(AssetGUID, out _);
    }
}
