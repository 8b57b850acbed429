// Stand-in for Unity Localization's LocalizedString: an entry of a string table that the host fills.
// An empty reference or a missing entry gives nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        private static Dictionary<(string, string), string> s_dictStringTables = new Dictionary<(string, string), string>();

        private readonly string m_strTable;
        private readonly string m_strEntry;

        public LocalizedString()
        {
        }

        public LocalizedString(string _strTable, string _strEntry)
        {
            m_strTable = _strTable;
            m_strEntry = _strEntry;
        }

        public bool IsEmpty => string.IsNullOrEmpty(m_strTable) || string.IsNullOrEmpty(m_strEntry);

        public static void AddTableEntry(string _strTable, string _strEntry, string _strLocalized) => s_dictStringTables[(_strTable, _strEntry)] = _strLocalized;

        public string GetLocalizedString() => s_dictStringTables.GetValueOrDefault((m_strTable ?? "", m_strEntry ?? ""));
    }
}
