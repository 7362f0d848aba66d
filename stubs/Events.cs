// Stand-in for UnityEngine.Events (inspector-wired events): not the engine.

namespace UnityEngine.Events
{
    // The game only imports this namespace; no event type of it is used.
    public delegate void UnityAction();
}
