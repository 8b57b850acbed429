// Stand-in for Addressables' AssetReferenceT<T>: a reference to an engine object asset by its GUID.
using System;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReferenceT<TObject> : AssetReference where TObject : Object
    {
        public AssetReferenceT(string guid) : base(guid)
        {
        }
    }
}
