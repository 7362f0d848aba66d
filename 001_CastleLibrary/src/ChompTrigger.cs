/*
 * Trigger volume that runs ToggleTrigger's own entry handling. It then passes a player's entry to
 * the PaintingMimic above it as a growl or an attack, according to type.
 */
using UnityEngine;

public class ChompTrigger : ToggleTrigger {

	public enum ChompTriggerType
    {
        GROWL,
        ATTACK,
    }

    public ChompTriggerType type;

    public void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);

		// GetComponentInParent lets any child collider of the player count.
		if (other.GetComponentInParent<Player> ())
		{
			switch (type)
			{
				case ChompTriggerType.GROWL:
                    GetComponentInParent<PaintingMimic> ().TriggerGrowl ();
					break;
				case ChompTriggerType.ATTACK:
                    GetComponentInParent<PaintingMimic> ().TriggerAttack ();
					break;
				default:
					print ("Unknown ChompTriggerType " + type);
					break;
			}
		}
    }
}
