// Does Unity's part: registers the three scenes' content, fills the Addressables catalog and creates the
// boot object with its serialized fields, whose Awake then loads the game as Unity would.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ELLEDEX.Database;
using ELLEDEX.PlayerProgression;
using ELLEDEX.PlayerProgression.Conditions;
using ELLEDEX.SaveLoad;
using ELLEDEX.SceneManagement;
using ELLEDEX.StatTrackingSystem;
using LB_Utility.Unity;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

namespace ELLEDEX.Example
{
    /// <summary>
    /// Each (field, value) pair passed to Deserializer names a serialized field of the object being
    /// filled, so a field name here must match the field in the target class exactly. For example,
    /// m_eTComparer and m_eTCompareValue in Condition match GenericDataCondition.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Collection milestones carry this label in the catalog, and the boot's
        /// PlayerProgressionInitializer is handed the same label, so both uses must keep the same
        /// string.
        /// </summary>
        public const string c_strCollectionMilestoneLabel = "CollectionMilestones";

        /// <summary>A milestone asset with the serialized fields given; its GUID follows from its name, as an asset's GUID stays fixed in Unity.</summary>
        public static T CreateMilestone<T>(string _strName, params (string strField, object value)[] _arFields) where T : ProgressionMilestoneBase_SO, new()
        {
            T milestone = Deserializer.Set(new T { name = _strName }, _arFields);
            // The same name always yields the same GUID, so two milestones created with one name
            // would share a GUID.
            milestone.strGuid = strAssetGuid(_strName);
            return milestone;
        }

        public static T Condition<T>(Enum _eComparer, object _compareValue = null) where T : IProgressionMilestoneDataCondition, new()
        {
            // The compare value may be left null, as it is for SeedTrayCondition in the example.
            return Deserializer.Set(new T(), ("m_eTComparer", _eComparer), ("m_eTCompareValue", _compareValue));
        }

        public static ProgressionMilestoneDataConditionList ConditionList(params IProgressionMilestoneDataCondition[] _arConditions)
        {
            // The conditions are stored in the order given.
            return Deserializer.Set(new ProgressionMilestoneDataConditionList(), ("m_arConditions", _arConditions));
        }

        /// <summary>
        /// The order of steps matters: scenes and catalog entries are registered first, and the
        /// boot object is created last, because creating it starts the load that needs both.
        /// </summary>
        public static void Boot(ProgressionMilestoneBase_SO[] _arMilestones, ProgressionMilestoneBase_SO[] _arCollectionMilestones, Action _buildGameplayCore)
        {
            SceneManager.RegisterScene("PersistentManagers", () =>
            {
                // All three managers sit on one object of the persistent scene.
                GameObject managers = new GameObject("PersistentManagers");
                managers.AddComponent<PersistentManagersInitializer>();
                managers.AddComponent<SaveLoadManager>();
                managers.AddComponent<StatTracker>();
            });
            SceneManager.RegisterScene("GameProgressionLoader", () => new GameObject("GameProgressionLoader").AddComponent<GameProgressionLoader>());
            SceneManager.RegisterScene("GameplayCore", () =>
            {
                new GameObject("CoreSceneInitializer").AddComponent<CoreSceneInitializer>();
                // _buildGameplayCore may be null, and then the scene holds only the initializer.
                _buildGameplayCore?.Invoke();
            });

            // The milestones database holds the regular milestones followed by the collection
            // milestones. It is labelled with the enum member's name, which is the key
            // GameDatabaseLoader loads it by.
            Addressables.AddToCatalog(Deserializer.Set(new ScriptableObjectDatabase { name = "ProgressionMilestonesDatabase" }, ("m_arScriptableObjects", _arMilestones.Concat(_arCollectionMilestones).ToArray<ScriptableObject>())),
                "ProgressionMilestonesDatabase", nameof(ScriptableObjectDatabaseType.ProgressionMilestones));
            // This entry is empty but registered anyway. Without it, loading the Data type would
            // find nothing and GetLoadedDatabase(Data) would return null.
            Addressables.AddToCatalog(new ScriptableObjectDatabase { name = "DataDatabase" }, "DataDatabase", nameof(ScriptableObjectDatabaseType.Data));
            // Each collection milestone also gets its own entry, addressed by its name and
            // carrying the collection label.
            foreach (ProgressionMilestoneBase_SO collectionMilestone in _arCollectionMilestones)
                Addressables.AddToCatalog(collectionMilestone, collectionMilestone.name, c_strCollectionMilestoneLabel);

            GameObject boot = new GameObject("Boot");
            PlayerProgressionInitializer playerProgressionInitializer = Deserializer.AddComponent<PlayerProgressionInitializer>(boot,
                ("m_collectionMilestoneLabel", new AssetLabelReference { labelString = c_strCollectionMilestoneLabel }));
            // The scene names given here must match those registered above, because the references
            // carry only the name and a GUID hashed from it.
            Deserializer.AddComponent<LoadProgressionAndCoreScenes>(boot,
                ("m_persistentManagersScene", SceneAsset("PersistentManagers")),
                ("m_gameProgressionLoaderScene", SceneAsset("GameProgressionLoader")),
                ("m_gameplayCoreScene", SceneAsset("GameplayCore")),
                ("m_playerProgressionInitializer", playerProgressionInitializer));
        }

        /// <summary>
        /// MD5 of the UTF-8 name gives 16 bytes, which become a Guid printed in "N" format as 32
        /// hex digits without hyphens.
        /// </summary>
        private static string strAssetGuid(string _strName) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(_strName))).ToString("N");

        private static AssetReferenceSceneAsset SceneAsset(string _strSceneName)
        {
            // Scenes use the same hash as milestones, so a scene and a milestone with one name
            // would get equal GUIDs.
            return new AssetReferenceSceneAsset(strAssetGuid(_strSceneName), new SceneObject(_strSceneName));
        }
    }
}
