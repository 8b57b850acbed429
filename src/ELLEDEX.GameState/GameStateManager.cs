/*
 * Holds whether co-op is on, and raises OnCoopModeChanged with the new value only when SetCoopMode
 * actually changes it.
 */
using System;

namespace ELLEDEX.GameState
{
    public static class GameStateManager
    {
        public static event Action<bool> OnCoopModeChanged;

        public static bool bPlayingCoop { get; private set; }

        public static void SetCoopMode(bool _bPlayingCoop)
        {
            if (bPlayingCoop == _bPlayingCoop)
                return;

            bPlayingCoop = _bPlayingCoop;
            OnCoopModeChanged?.Invoke(_bPlayingCoop);
        }
    }
}
