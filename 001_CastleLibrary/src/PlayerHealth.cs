/*
 * Keeps the player's hit points and mirrors them on a row of heart images. Every change goes
 * through SetHealth, which redraws all hearts; callers clamp to 0..GetMaxHealth() first. The
 * maximum is recomputed on every call from the difficulty mode and the gratitude collectible
 * count.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public UIElementHolder healthBar;
    public HealthBarHeart[] heartImages;

    private int health;

    private const int MAX_HEALTH_BASE_EASY = 6;
    private const int MAX_HEALTH_BASE_NORMAL = 3;
    private const int MAX_HEALTH_BASE_HARD = 3;

    public void Awake()
    {
        // Awake already needs GlobalHub.Instance and its save, because GetMaxHealth reads them.
        Reset(false);
    }

    //Returns true if player is dead, false if still alive
    public bool DamageCheckIfDead(int damage)
    {
        // Example: with health 1, damage 2 clamps to 0, so the method returns true and the bar is
        // not shown.
        SetHealth(Mathf.Clamp(health - damage, 0, GetMaxHealth()));

        bool dead = health <= 0;
        if (!dead)
        {
            healthBar.Show();
        }
        return dead;
    }

    public void Heal(int heal)
    {
        healthBar.Show();
        SetHealth(Mathf.Clamp(health + heal, 0, GetMaxHealth()));
    }

    public void Reset(bool showHealth)
    {
        // health starts at 0, so the call from Awake counts as a change whenever the maximum is
        // above 0; Awake passes false, so the bar stays hidden.
        bool needToReset = health != GetMaxHealth();
        SetHealth(GetMaxHealth());
        if (showHealth && needToReset)
        {
            healthBar.Show();
        }
    }

    private void SetHealth(int newHealth)
    {
        health = newHealth;

        //reset all hearts
        foreach (HealthBarHeart hbh in heartImages)
        {
            hbh.gameObject.SetActive(false);
        }

        // Hearts past the maximum stay hidden, and only the first health hearts are full. Example:
        // normal mode with 2 gratitude gives 5 hearts, and health 3 fills three of them.
        for (int i = 0; i < GetMaxHealth(); i++)
        {
            if (i >= heartImages.Length)
            {
                Debug.LogError("More health than images", this);
                continue;
            }

            bool isFull = (i < health);
            heartImages[i].Set(isFull);
            heartImages[i].gameObject.SetActive(true);
        }

        Debug.Log("Current health: "+health);
    }

    private int GetMaxHealth()
    {
        int max = GlobalHub.GetModeSetting(MAX_HEALTH_BASE_EASY, MAX_HEALTH_BASE_NORMAL, MAX_HEALTH_BASE_HARD);
        // The easy, normal and hard bases go to GetModeSetting in that order; hard mode gets no
        // gratitude bonus.
        int gratitudeBonus = GlobalHub.Instance.GetMode().Equals(GlobalHub.Mode.HARD) ? 0 : GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.GRATITUDE);

        return max + gratitudeBonus;
    }
}
