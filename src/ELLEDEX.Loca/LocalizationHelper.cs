using UnityEngine.Localization;

namespace ELLEDEX.Loca
{
    public static class LocalizationHelper
    {
        /// <returns>The localized text of <paramref name="_localizedString"/>, or <paramref name="_strFallback"/> if it is null, empty or has no entry.</returns>
        public static string GetLocalizedStringWithFallback(this LocalizedString _localizedString, string _strFallback)
        {
            return _localizedString?.GetLocalizedString() ?? _strFallback;
        }
    }
}
