using UnityEngine;

/// <summary>
/// Carried glider. Player checks for this type and handles the gliding itself.
/// </summary>
public class HangGlider : Carryable
{
}
