// Stand-in for Addressables' AssetLabelReference: a label of the catalog.
using System;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetLabelReference
    {
        public string labelString { get; set; }
    }
}
