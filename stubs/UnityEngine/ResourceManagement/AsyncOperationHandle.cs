// Stand-in for Addressables' AsyncOperationHandle<T>: loads finish at once; Release drops the result.
namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public class AsyncOperationHandle<TObject>
    {
        public TObject Result { get; private set; }

        internal AsyncOperationHandle(TObject _result)
        {
            Result = _result;
        }

        public TObject WaitForCompletion() => Result;

        internal void Release() => Result = default;
    }
}
