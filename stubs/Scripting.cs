// Stand-in for UnityEngine.Scripting (code-stripping hints; nothing is stripped here): not the
// engine.
using System;

namespace UnityEngine.Scripting
{
    // The game only imports this namespace; no attribute of it is applied.
    public class PreserveAttribute : Attribute
    {
    }
}
