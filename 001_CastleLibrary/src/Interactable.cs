/*
 * Contract for objects that respond to an interaction call, such as UndeadMonster.
 */
using UnityEngine;

public interface Interactable 
{
    void Interact();
}
