// Stand-in for UnityEngine.Events.UnityEvent: listeners added by the host, invoked in order.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action m_listeners;

        public void AddListener(Action _listener) => m_listeners += _listener;

        public void Invoke() => m_listeners?.Invoke();
    }
}
