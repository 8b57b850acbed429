// Stand-in for UnityEngine.MonoBehaviour: calls Awake, Start and OnDestroy by name, as Unity does.
// Start runs after Awake; while a scene loads, after the Awake of all its objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Object
    {
        private static List<MonoBehaviour> s_liPendingStarts;

        private bool m_bAwoken;
        private bool m_bDestroyed;

        internal static void BuildScene(Action _builder)
        {
            List<MonoBehaviour> liOuterPendingStarts = s_liPendingStarts;
            List<MonoBehaviour> liPendingStarts = s_liPendingStarts = new List<MonoBehaviour>();
            try
            {
                _builder();
            }
            finally
            {
                s_liPendingStarts = liOuterPendingStarts;
            }

            foreach (MonoBehaviour component in liPendingStarts)
                if (!component.m_bDestroyed)
                    component.SendUnityMessage("Start");
        }

        internal void Awaken()
        {
            if (m_bAwoken)
                return;

            m_bAwoken = true;
            SendUnityMessage("Awake");
            if (s_liPendingStarts != null)
                s_liPendingStarts.Add(this);
            else if (!m_bDestroyed)
                SendUnityMessage("Start");
        }

        internal void DestroyComponent()
        {
            if (!m_bAwoken || m_bDestroyed)
                return;

            m_bDestroyed = true;
            SendUnityMessage("OnDestroy");
        }

        private void SendUnityMessage(string _strMessage)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(_strMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method == null)
                    continue;

                try
                {
                    method.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
    }
}
