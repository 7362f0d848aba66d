/*
 * Marked obsolete and empty; it has no behavior.
 */
using UnityEngine;
using TMPro;
using System;

[Obsolete]
public class MO_TUTORIAL : MonoBehaviour
{
}
