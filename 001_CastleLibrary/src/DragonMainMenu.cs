/*
 * Drives the main-menu dragon: enabling it plays Sleep with the closed-eye texture on the material
 * at indexMatEye, while WakeUp plays A_Awaken, switches to open eyes and plays the grunt.
 */
using UnityEngine;

public class DragonMainMenu : MonoBehaviour {
    public SkinnedMeshRenderer meshRenderer;
    public int indexMatEye = 6;
    public Texture texEyesClosed;
    public Texture texEyesOpen;

    public AudioSource sfxGrunt;

    public void OnEnable() {
        GetComponentInChildren<Animator>().Play("Sleep");
        // Reading materials yields this renderer's own material instances, so the swap affects
        // only it.
        meshRenderer.materials[indexMatEye].mainTexture = texEyesClosed;
    }

    public void WakeUp() {
        GetComponentInChildren<Animator>().Play("A_Awaken");
        meshRenderer.materials[indexMatEye].mainTexture = texEyesOpen;
        sfxGrunt.Play();
    }
}
