namespace LB_Utility.Unity
{
    /// <summary>The initializer of the gameplay-core scene.</summary>
    public class CoreSceneInitializer : OrderedInitializer<CoreSceneInitializer>
    {
    }
}
