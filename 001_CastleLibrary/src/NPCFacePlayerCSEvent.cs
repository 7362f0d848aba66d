/*
 * Cutscene event that turns the given NPC's facing of the player on or off.
 */
using UnityEngine;
public class NPCFacePlayerCSEvent : Event
{
    public NPC npc;
    public bool face = true;
    protected override void Activate()
    {
        npc.SetFacePlayer(face);
    }
}
