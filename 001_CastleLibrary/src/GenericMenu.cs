/*
 * A Menu that adds nothing to the base menu behavior.
 */
using UnityEngine;

public class GenericMenu : Menu
{
}
