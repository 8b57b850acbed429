/*
 * Reads the whole save file into one JObject on Awake, or starts empty if there is no file. Values
 * are served by key, and every save sets its key and rewrites the full file.
 */
using System.IO;
using LB_Utility.Singletons;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ELLEDEX.SaveLoad
{
    /// <summary>Keeps the progression data by key and writes it as JSON to the save file under Application.persistentDataPath.</summary>
    public class SaveLoadManager : Singleton<SaveLoadManager>
    {
        private const string c_strProgressionSaveFile = "ProgressionData.json";

        private JObject m_progressionData;

        private static string strProgressionSavePath => Path.Combine(Application.persistentDataPath, c_strProgressionSaveFile);

        protected override void Awake()
        {
            base.Awake();
            m_progressionData = File.Exists(strProgressionSavePath) ? JObject.Parse(File.ReadAllText(strProgressionSavePath)) : new JObject();
        }

        public T LoadProgressionDataWithKey<T>(string _strKey, T _default)
        {
            // A missing key returns _default; a present value is converted to T.
            return m_progressionData.TryGetValue(_strKey, out JToken value) ? value.ToObject<T>() : _default;
        }

        public void SaveProgressionData<T>(string _strKey, T _value)
        {
            m_progressionData[_strKey] = JToken.FromObject(_value);

            // The folder may not exist yet; CreateDirectory does nothing if it already does.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(strProgressionSavePath, m_progressionData.ToString());
        }
    }
}
