// Stand-in for Unity Addressables: a catalog that the host fills (asset, address, labels). A key finds
// the assets that carry it as label or address.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static List<(object asset, string strAddress, string[] arLabels)> s_liCatalog = new List<(object, string, string[])>();

        public static void AddToCatalog(object _asset, string _strAddress, params string[] _arLabels) => s_liCatalog.Add((_asset, _strAddress, _arLabels));

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object _key, Action<T> _callback)
        {
            string strKey = _key is AssetLabelReference label ? label.labelString : _key as string;
            List<T> liAssets = s_liCatalog.Where(entry => entry.strAddress == strKey || entry.arLabels.Contains(strKey)).Select(entry => entry.asset).OfType<T>().ToList();
            liAssets.ForEach(asset => _callback?.Invoke(asset));
            return new AsyncOperationHandle<IList<T>>(liAssets);
        }

        public static void Release<T>(AsyncOperationHandle<T> _handle) => _handle.Release();
    }
}
