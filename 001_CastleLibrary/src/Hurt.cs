using UnityEngine;

/// <summary>
/// Damages the player each physics step they stay in the trigger.
/// </summary>
public class Hurt : MonoBehaviour
{
    public enum HurtType { NORMAL, FIRE, BITE};
    public HurtType type;
    public int damage = 1;
    public float power = 4;
    public float yPower = 3.2f;

    // get power
    public float GetPower()
    {
        return power;
    }

    public float GetYPower()
    {
        return yPower;
    }

    // on trigger, hurt
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.GetComponent<Player>() != null)
        {
            other.gameObject.GetComponent<Player>().Hurt(gameObject);
        }
    }
}
