/*
 * Switches one material slot's main texture between a and b according to a counter scaled by
 * speed.
 */
using UnityEngine;

public class TextureFlicker : MonoBehaviour
{
    public Texture a;
    public Texture b;
    public float speed = 1.0f;
    Timer timer = new Timer(60);
    public Pattern pattern;
    public int textureIndex;
    
    public enum Pattern
    {
        STANDARD, BLINK
    }

    // Update is called once per frame
    void Update()
    {
        timer.Update();
        Texture t;
        float val = timer.GetCounter() * speed;
        switch (pattern)
        {
            case Pattern.STANDARD:
                // Shows b for the first 30 of every 60 scaled counts and a for the rest.
                t = (val %  60 < 30) ? b : a;
                break;
            case Pattern.BLINK:
                // The two ranges join, so b shows whenever the value mod 10 is from 7 to 9, as at
                // 17.5.
                t = ((val%10 >= 7 && val%10 <= 8) || (val % 10 >= 8 && val % 10 <= 9)) ? b : a;
                break;
            default:
                t = a;
                break;
        }
        GetComponent<MeshRenderer>().materials[textureIndex].mainTexture = t;
    }
}
