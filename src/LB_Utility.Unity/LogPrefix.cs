/*
 * An enum with two values, ResourceUI and LogProgression.
 */
namespace LB_Utility.Unity
{
    public enum LogPrefix
    {
        ResourceUI,
        LogProgression
    }
}
