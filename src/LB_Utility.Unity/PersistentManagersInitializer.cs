namespace LB_Utility.Unity
{
    /// <summary>The initializer of the persistent-managers scene.</summary>
    public class PersistentManagersInitializer : OrderedInitializer<PersistentManagersInitializer>
    {
    }
}
