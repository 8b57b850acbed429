using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace ELLEDEX.SceneManagement
{
    /// <summary>An Addressables reference to a scene asset, with the scene it loads.</summary>
    [Serializable]
    public class AssetReferenceSceneAsset : AssetReference
    {
        [SerializeField]
        private SceneObject m_sceneObject;

        public AssetReferenceSceneAsset(string guid, SceneObject _sceneObject) : base(guid)
        {
            m_sceneObject = _sceneObject;
        }

        public SceneObject sceneObject => m_sceneObject;
    }
}
