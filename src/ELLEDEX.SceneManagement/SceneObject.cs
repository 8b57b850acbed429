/*
 * Wraps a scene name so it serializes as one field. The implicit conversion to string returns that
 * name, or null for a null SceneObject.
 */
using System;
using UnityEngine;

namespace ELLEDEX.SceneManagement
{
    /// <summary>A scene by its name.</summary>
    [Serializable]
    public class SceneObject
    {
        [SerializeField]
        private string m_strSceneName;

        public SceneObject(string _strSceneName)
        {
            m_strSceneName = _strSceneName;
        }

        public static implicit operator string(SceneObject _sceneObject) => _sceneObject?.m_strSceneName;
    }
}
