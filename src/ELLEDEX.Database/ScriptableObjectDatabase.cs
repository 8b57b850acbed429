/*
 * A serialized list of ScriptableObjects looked up by GUID. The GUID dictionary is built on first
 * use from the entries that provide a GUID; others are skipped.
 */
using System.Collections.Generic;
using LB_Utility.Unity;
using UnityEngine;

namespace ELLEDEX.Database
{
    [CreateAssetMenu(fileName = "ScriptableObjectDatabase", menuName = "Database/ScriptableObjectDatabase")]
    public class ScriptableObjectDatabase : ScriptableObject
    {
        [SerializeField]
        private ScriptableObject[] m_arScriptableObjects = new ScriptableObject[0];

        private Dictionary<string, ScriptableObject> m_dictGuids;

        public Dictionary<string, ScriptableObject> GetGuidDictionary()
        {
            // The dictionary is built only once, so later changes to the array are not seen. With
            // duplicate GUIDs, the later entry replaces the earlier.
            if (m_dictGuids == null)
            {
                m_dictGuids = new Dictionary<string, ScriptableObject>();
                foreach (ScriptableObject scriptableObject in m_arScriptableObjects)
                    if (scriptableObject is IAssetGuidProvider guidProvider)
                        m_dictGuids[guidProvider.strGuid] = scriptableObject;
            }

            return m_dictGuids;
        }

        public bool bTryGetScriptableObject<T>(string _strGuid, out T _scriptableObject) where T : ScriptableObject
        {
            // Returns false both when the GUID is absent and when the object found is not a T.
            _scriptableObject = GetGuidDictionary().GetValueOrDefault(_strGuid) as T;
            return _scriptableObject != null;
        }
    }
}
