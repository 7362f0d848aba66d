/*
 * Base for anything the player can hit. Whack is the public entry point: it first checks the
 * player's relative position, then the enable flag for the whack type, and only then calls the
 * subclass's HandleWhack, whose result becomes the return value. causeHitlag and hitlagType are
 * not read in this class.
 */
using UnityEngine;

public abstract class Whackable : MonoBehaviour {
    public enum WhackType { ATTACK = 0, THROW = 1, DIVE = 2, ROLL = 3, PROJECTILE = 4, SEED = 10, POTION = 11, TORPEDO = 12, PAINTING_ITEM_KAPPA = 20,
        PAINTING_ITEM_MONSTER = 21, PAINTING_ITEM_PRINCESS = 22, PAINTING_ITEM_SAGE = 23, CUTSCENE = 30, NORMAL = ATTACK }; // Specific so can't whack all at once

    public bool attackWorks = true;
    public bool rollWorks = true;
    public bool throwWorks = true;
    public bool diveWorks = true;
    public bool projectileWorks = false;
    public bool cutsceneWorks = true;
    public bool specialWorks = false;
    public WhackType specialWhackType = WhackType.SEED;

    public CastleLibrary.PlayerRelativePosition playerRelativePosition = CastleLibrary.PlayerRelativePosition.DONT_CARE;

    public bool causeHitlag = true;
    public GlobalHub.HitlagType hitlagType = GlobalHub.HitlagType.SHORT;

    protected abstract bool HandleWhack(WhackType type, GameObject source);

    public bool Whack(WhackType type, GameObject source)
    {
        if (!CastleLibrary.DirectionWorks(transform, playerRelativePosition))
        {
            return false; // Player is not facing the right way
        }
        switch (type)
        {
            case WhackType.ATTACK:
                // The && short-circuits, so a disabled type never reaches HandleWhack.
                return (attackWorks && HandleWhack(type, source));
            case WhackType.ROLL:
                // Roll and dive pass the player as the source, ignoring the given source.
                return (rollWorks && HandleWhack(type, GlobalHub.Instance.player.gameObject));
            case WhackType.THROW:
                return (throwWorks && HandleWhack(type, source));
            case WhackType.DIVE:
                return (diveWorks && HandleWhack(type, GlobalHub.Instance.player.gameObject));
            case WhackType.PROJECTILE:
                return (projectileWorks && HandleWhack(type, source));
            case WhackType.CUTSCENE:
                return (cutsceneWorks && HandleWhack(type, source));
            // Types without their own flag, such as SEED or POTION, need specialWorks and must
            // equal specialWhackType; for example, a POTION whack with the default SEED setting
            // returns false.
            default: // Other whack types
                return (specialWorks && type == specialWhackType && HandleWhack(type, source));
        }
    }
}
