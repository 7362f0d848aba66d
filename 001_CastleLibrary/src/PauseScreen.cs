/*
 * Marked obsolete and empty; it has no behavior.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

[Obsolete]
public class PauseScreen : MonoBehaviour
{
}
