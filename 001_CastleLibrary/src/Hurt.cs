using UnityEngine;

/// <summary>
/// Calls Player.Hurt each physics step the player stays in the trigger; Player.Hurt ignores the
/// calls while the player is already hurt or in a cutscene.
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
