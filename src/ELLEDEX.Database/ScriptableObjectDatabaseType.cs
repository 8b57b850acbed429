namespace ELLEDEX.Database
{
    /// <summary>Each type names the Addressables label of its database.</summary>
    public enum ScriptableObjectDatabaseType
    {
        Data,
        ProgressionMilestones
    }
}
