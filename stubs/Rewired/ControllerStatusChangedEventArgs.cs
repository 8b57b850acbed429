// Stand-in for Rewired's ControllerStatusChangedEventArgs: the device event's arguments.
namespace Rewired
{
    public class ControllerStatusChangedEventArgs
    {
    }
}
