/*
 * A listener that watches every ChurchStatue in the scene through the shared Listener behaviour.
 */
using UnityEngine;

public class ChurchStatueListener : Listener<ChurchStatue>
{
}
