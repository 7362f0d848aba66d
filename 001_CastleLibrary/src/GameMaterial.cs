/*
 * A material that also carries a kind of footstep sound and a kind of walking surface.
 */
using UnityEngine;

public class GameMaterial : Material
{
    public enum Sound { NORMAL, SAND, WOOD };
    public enum Walk { NORMAL, SLIPPERY };

    public Sound sound;
    public Walk walk;

    public GameMaterial (Shader shader) : base(shader)
    {

    }

}
