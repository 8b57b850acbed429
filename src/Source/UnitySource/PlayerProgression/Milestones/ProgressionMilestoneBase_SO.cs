/*
 * Milestone asset holding display text, an icon and a GUID. It answers unlock add, remove and
 * query calls by delegating to the static progression save data, passing itself. Names and
 * descriptions prefer localized strings and fall back to the plain serialized text.
 */
using LB_Utility.Unity;
using ELLEDEX.Loca;
using UnityEngine;
using UnityEngine.Localization;

namespace ELLEDEX.PlayerProgression
{
    [CreateAssetMenu(fileName = "ProgressionMilestone", menuName = "ProgressionMilestones/Regular")]
    public class ProgressionMilestoneBase_SO : ScriptableObject, IAssetGuidProvider, IProgressionUnlockable
    {
        [SerializeField]
        protected string m_strName;
        [SerializeField, TextArea]
        protected string m_strDescription;
        [SerializeField]
        private LocalizedString m_localizedName;
        [SerializeField]
        private LocalizedString m_localizedDescription;
        [SerializeField]
        protected Sprite m_imgIcon;
        [SerializeField]
        private string m_strGUID;

        public Sprite imgIcon => m_imgIcon;
        /// <summary>
        /// The setter is public, so the GUID can be reassigned after the asset is created.
        /// </summary>
        public string strGuid { get => m_strGUID; set => m_strGUID = value; }

        /// <summary>
        /// Derived from the asset name, not from m_strName. Names containing "CollectionItem" lose
        /// every "CollectionItem_" occurrence, so "CollectionItem_Lamp" becomes "Lamp". Any other
        /// name drops everything up to and including its first underscore, so "Spell_Fire" becomes
        /// "Fire". A name with no underscore gets IndexOf -1, and Substring(0) keeps it whole.
        /// </summary>
        public string strUnlockableDisplayName
        {
            get
            {
                var displayName = this.name;
                if (displayName.Contains("CollectionItem"))
                {
                    displayName = displayName.Replace("CollectionItem_", "");
                }
                else
                {
                    var index = displayName.IndexOf('_');
                    displayName = displayName.Substring(index + 1);
                }
                
                return displayName;
            }
        }

        public string strUnlockableDescription => string.Empty;

        public string strGetName()
        {
            return LocalizationHelper.GetLocalizedStringWithFallback(m_localizedName, m_strName);
        }

        public string strGetDescription()
        {
            // When the localized description field is null, the null-conditional returns null
            // rather than m_strDescription.
            return m_localizedDescription?.GetLocalizedStringWithFallback(m_strDescription);
        }

        public bool bAddUnlockable()
        {
            return ProgressionSaveData.bUnlockProgressionMilestone(this);
        }

        public bool bRemoveUnlockable()
        {
            return ProgressionSaveData.bRemoveProgressionMilestone(this);
        }

        public bool bIsUnlocked()
        {
            return ProgressionSaveData.bIsProgressionMilestoneUnlocked(this);
        }
    }
}
