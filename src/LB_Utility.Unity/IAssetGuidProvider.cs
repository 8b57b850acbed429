namespace LB_Utility.Unity
{
    public interface IAssetGuidProvider
    {
        string strGuid { get; }
    }
}
