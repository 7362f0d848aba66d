/// <summary>
/// Fella counts at which the sage teaches each skill. FLIGHT_REQ is every fella in the game.
/// </summary>
public static class Sage
{
    public const int HOVER_REQ = 5;
    public const int DIVE_REQ = 10;
    public const int PROJECTILE_REQ = 15;
    public const int FLIGHT_REQ = 20;

    /// <summary>
    /// True when the fella count has reached a skill's requirement but that skill is not learned
    /// yet, so the sage has something to teach.
    /// </summary>
    public static bool HasSkill()
    {
        int fellas = GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.FELLA);
        return Waiting(fellas, HOVER_REQ, "HOVER")
            || Waiting(fellas, DIVE_REQ, "DIVE")
            || Waiting(fellas, PROJECTILE_REQ, "PROJECTILE")
            || Waiting(fellas, FLIGHT_REQ, "FLIGHT");
    }

    private static bool Waiting(int fellas, int req, string skill)
    {
        return fellas >= req && !GlobalHub.Instance.HasSkill(skill);
    }
}
