/*
 * Contract for objects that signal when initialization finishes, exposing their GameObject, a
 * completion flag, and a self-passing event.
 */
using UnityEngine;

namespace ELLEDEX.ProgressionMilestoneSystem
{
    public interface IWaitForInitialize
    {
        GameObject goMilestoneEnabledObject { get; }
        bool bInitialized { get; }
        event InitializationFunction OnWaitForInitializeDone;
        public delegate void InitializationFunction(IWaitForInitialize _IInitializer);
    }
}
