/*
 * Boots the game from any scene by chaining scene loads through callbacks: the persistent managers
 * scene, then the progression loader scene, then player progression setup, then the gameplay core
 * scene. Each step starts only when the previous one signals completion through a listener. After
 * the core scene initializes, the loader scene is unloaded, databases other than the Data type are
 * released, and unused assets are freed.
 */
using ELLEDEX.Database;
using ELLEDEX.PlayerProgression;
using ELLEDEX.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using Scene = UnityEngine.SceneManagement.Scene;

namespace ELLEDEX.SaveLoad
{
    public class LoadProgressionAndCoreScenes : MonoBehaviour
    {
        [SerializeField]
        private AssetReferenceSceneAsset m_persistentManagersScene;
        [SerializeField]
        private AssetReferenceSceneAsset m_gameProgressionLoaderScene;
        [SerializeField]
        private AssetReferenceSceneAsset m_gameplayCoreScene;

        [SerializeField]
        private PlayerProgressionInitializer m_playerProgressionInitializer;


        private void Awake()
        {
            //If scene is switched while game is running, progression will not load again
            if (GameProgressionLoader.bProgressionLoaded)
                return;

            LoadPersistentManagers();
        }

        private void LoadPersistentManagers()
        {
            // Each scene is loaded only if it is not already open, so starting play from a scene
            // that already contains it does not create a second copy.
            if (!UnitySceneManager.bIsSceneLoaded(m_persistentManagersScene))
                UnitySceneManager.LoadScene(m_persistentManagersScene);

            // Loading of the progression loader scene waits until the persistent managers report
            // that they are initialized.
            LB_Utility.Unity.OrderedInitializer<LB_Utility.Unity.PersistentManagersInitializer>.AddInitializedListener(LoadGameProgressionLoader);
        }

        private void LoadGameProgressionLoader()
        {
            UnitySceneManager.AddPersistentScene(m_persistentManagersScene);

            if (!UnitySceneManager.bIsSceneLoaded(m_gameProgressionLoaderScene))
                UnitySceneManager.LoadScene(m_gameProgressionLoaderScene);

            GameProgressionLoader.AddProgressionLoadedListener(OnGameProgressionLoaded);
        }

        private void OnGameProgressionLoaded()
        {
            m_playerProgressionInitializer.InitializePlayerProgression(OnPlayerProgressionInitialized);
        }

        private void OnPlayerProgressionInitialized()
        {
            if (!UnitySceneManager.bIsSceneLoaded(m_gameplayCoreScene))
                UnitySceneManager.LoadScene(m_gameplayCoreScene);

            LB_Utility.Unity.OrderedInitializer<LB_Utility.Unity.CoreSceneInitializer>.AddInitializedListener(OnCoreSceneInitialized);
        }

        private void OnCoreSceneInitialized()
        {
            UnitySceneManager.UnloadScene(m_gameProgressionLoaderScene, OnProgressionLoaderSceneUnloaded);
        }

        private void OnProgressionLoaderSceneUnloaded()
        {
            // Only Data databases stay loaded; the rest are unloaded first, so the following
            // Resources.UnloadUnusedAssets call can free assets they no longer reference.
            GameDatabaseLoader.UnloadAllDatabasesExcept(OnAllDatabasesUnloaded, ScriptableObjectDatabaseType.Data);
        }

        private void OnAllDatabasesUnloaded()
        {
            Resources.UnloadUnusedAssets();
        }

        private bool bSceneValidAndLoaded(SceneObject _sceneObject)
        {
            Scene scene = SceneManager.GetSceneByName(_sceneObject);

            // An unknown name yields an invalid scene that is not loaded, so this returns false.
            return scene.isLoaded && scene.IsValid();
        }
    }
}
