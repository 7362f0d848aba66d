// Stand-in for UnityEngine.Assertions: not the engine.

namespace UnityEngine.Assertions
{
    // The game only imports this namespace; it calls no assertion.
    public static class Assert
    {
    }
}
