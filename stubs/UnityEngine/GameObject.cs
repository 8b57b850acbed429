// Stand-in for UnityEngine.GameObject: created active; AddComponent calls Awake at once on an active
// object, an inactive one calls it on SetActive(true). Objects made while a scene loads belong to it.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private readonly List<MonoBehaviour> m_liComponents = new List<MonoBehaviour>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string _strName = "New Game Object")
        {
            name = _strName;
            SceneManager.AddToLoadingScene(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { name = name };
            m_liComponents.Add(component);
            if (activeSelf)
                component.Awaken();
            return component;
        }

        public void SetActive(bool _bActive)
        {
            activeSelf = _bActive;
            if (_bActive)
                foreach (MonoBehaviour component in m_liComponents.ToArray())
                    component.Awaken();
        }

        internal void DestroyComponents()
        {
            foreach (MonoBehaviour component in m_liComponents.ToArray())
                component.DestroyComponent();
        }
    }
}
