/*
 * Holds the player's experience, currency and credit counts, which change only through additive
 * modify calls, a full copy from another instance, or the constructor. A currency reset adds the
 * negated current value. iGetResourceAmount reads one count by resource type.
 */
using LB_Utility.Unity;

namespace ELLEDEX.PlayerProgression
{
    public class PlayerResources
    {
        public enum ResourceType
        {
            Health,
            Experience,
            Currency,
            Credit,
            ShieldHealth
        }
        public int iExperience { get; private set; } = 0;
        public int iCurrency { get; private set; } = 0;
        public int iCredit { get; private set; } = 0;


        public PlayerResources(int _iExperienceAmount, int _iCurrencyAmount, int _iCredit)
        {
            iExperience = _iExperienceAmount;
            iCurrency = _iCurrencyAmount;
            iCredit = _iCredit;
        }

        /// <summary>
        /// Copies all three counts from another instance without logging.
        /// </summary>
        public void CopyFromResourceData(PlayerResources _copyFrom)
        {
            iExperience = _copyFrom.iExperience;
            iCurrency = _copyFrom.iCurrency;
            iCredit = _copyFrom.iCredit;
        }


        public void ModifyExperience(int _iAmount)
        {
            iExperience += _iAmount;

            // Only decreases are logged for experience and currency, while credit logs every
            // change.
            if(_iAmount < 0)
            {
                DebugHelper.Log($"Modified Experience by {_iAmount} to new value {iExperience}.", LogPrefix.ResourceUI);
            }
        }

        public void ModifyCurrency(int _iAmount)
        {
            iCurrency += _iAmount;

            if (_iAmount < 0)
            {
                DebugHelper.Log($"Modified Currency by {_iAmount} to new value {iCurrency}.", LogPrefix.ResourceUI);
            }
        }

        public void ModifyCredit(int _iAmount)
        {
            iCredit += _iAmount;

            DebugHelper.Log($"Modified Credit by {_iAmount} to new value {iCredit}.", LogPrefix.ResourceUI);
        }

        public void ResetCurrency()
        {
            // With currency at 250 this calls ModifyCurrency(-250), which ends at 0 and logs the
            // decrease. At 0 it adds 0 and logs nothing.
            ModifyCurrency(-iCurrency);
        }

        public int iGetResourceAmount(ResourceType _eType)
        {
            // Health and ShieldHealth are not stored here and return 0, as does any other value.
            return _eType switch
            {
                ResourceType.Experience => iExperience,
                ResourceType.Currency => iCurrency,
                ResourceType.Credit => iCredit,
                _ => 0,
            };
        }
    }
}
