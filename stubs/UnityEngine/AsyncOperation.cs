// Stand-in for UnityEngine.AsyncOperation: this host finishes operations at once, so a completed
// handler runs as soon as it is added, as Unity does for a finished operation.
using System;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed
        {
            add => value?.Invoke(this);
            remove { }
        }
    }
}
