using UnityEngine.Localization;

namespace ELLEDEX.Loca
{
    public static class LocalizationHelper
    {
        /// <returns>The localized text of <paramref name="_localizedString"/>, or <paramref name="_strFallback"/> if it is null, empty or has no entry.</returns>
        public static string GetLocalizedStringWithFallback(this LocalizedString _localizedString, string _strFallback)
        {
            string strLocalized = _localizedString == null || _localizedString.IsEmpty ? null : _localizedString.GetLocalizedString();
            return string.IsNullOrEmpty(strLocalized) ? _strFallback : strLocalized;
        }
    }
}
