// Stand-in for the Resource Manager of Unity's Addressables package
// (UnityEngine.ResourceManagement): operations are complete when they are made. Not the package.
using System.Collections;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>
    /// An operation that is already done: a coroutine that yields it goes on at once.
    /// </summary>
    public struct AsyncOperationHandle : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return false;
        }

        public void Reset()
        {
        }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    // The game only imports this namespace; no member of it is used. This type gives the
    // namespace its existence.
    public struct SceneInstance
    {
    }
}
