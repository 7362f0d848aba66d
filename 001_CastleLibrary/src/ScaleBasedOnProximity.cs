using UnityEngine;
public class ScaleBasedOnProximity : MonoBehaviour
{
    /// <summary>
    /// Zero leaves the scale at zero; at 1 or more, 1 is added so the object never shrinks below
    /// normal size.
    /// </summary>
    public float scaleMul; //0 = default
    public enum PositionType
    {
        X, Y, Z
    }

    public PositionType positionType = PositionType.Z;

    public float distStart = 8f;
    public float dist2 = 8f;

    void Start()
    {
        
    }

    void Update()
    {
        float pos;
        switch(positionType)
        {
            case PositionType.X:
                pos = GlobalHub.Instance.player.transform.position.x - transform.position.x;
                break;
            case PositionType.Y:
                pos = GlobalHub.Instance.player.transform.position.y - transform.position.y;
                break;
            case PositionType.Z:
                pos = GlobalHub.Instance.player.transform.position.z - transform.position.z;
                break;
            default:
                pos = 0;
                break;
        }

        // How far the player is past dist2 on the chosen axis, measured from this object's position.
        float dist = pos - dist2;

        // The scale reaches 1 when dist is 0 or less and falls to 0 when dist equals distStart;
        // with the defaults that is a player 8 to 16 units past this object.
        float scaleMod = Mathf.Clamp(((distStart - dist) / distStart), 0, 1);
        scaleMod = CastleLibrary.EaseInAndOut(scaleMod);
        scaleMod *= scaleMul;

        if(scaleMul >= 1)
        {
            scaleMod++;
        }

        transform.localScale = new Vector3(scaleMod, scaleMod, scaleMod);
    }
}
