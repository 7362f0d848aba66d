using UnityEngine;

/// <summary>
/// Sets the skybox and turns the object 60 degrees per second.
/// </summary>
public class Model : MonoBehaviour
{
    public Material skybox;
    // Start is called before the first frame update
    void Start()
    {
        RenderSettings.skybox = skybox;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newRot = transform.rotation.eulerAngles;
        newRot.y = newRot.y + 60 * Time.deltaTime;
        transform.rotation = Quaternion.Euler(newRot);
    }
}
