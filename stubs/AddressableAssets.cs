// Stand-in for Unity's Addressables package (UnityEngine.AddressableAssets): nothing is loaded,
// and initialisation is complete at once. Not the package.
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle InitializeAsync()
        {
            return new AsyncOperationHandle();
        }
    }
}
