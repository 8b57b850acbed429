// Stand-in for Rewired's ReInput (input devices): SetJoystickConnected stands in for a device being
// plugged in or out and raises the matching event.
using System;

namespace Rewired
{
    public static class ReInput
    {
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        private static int s_iJoystickCount;

        public static ControllerHelper controllers => new ControllerHelper();

        public static void SetJoystickConnected(bool _bConnected)
        {
            s_iJoystickCount += _bConnected ? 1 : -1;
            (_bConnected ? ControllerConnectedEvent : ControllerDisconnectedEvent)?.Invoke(new ControllerStatusChangedEventArgs());
        }

        public class ControllerHelper
        {
            public int joystickCount => s_iJoystickCount;
        }
    }
}
