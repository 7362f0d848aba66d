using UnityEngine;

// Make a dry plant grow (like for moray drying)
public class DryPlant : Whackable
{
    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (type == WhackType.PROJECTILE)
        {
            Grow();
            return true;
        }
        return false;
    }

    private void Grow()
    {
        // Growth only prints for now.
        print("grow");
    }
}
