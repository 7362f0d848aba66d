using UnityEngine;

public class Ring : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 8 degrees per second about Z through Euler angles.
        Vector3 rot = transform.rotation.eulerAngles;
        rot.z += 8 * Time.deltaTime;
        transform.rotation = Quaternion.Euler(rot);
    }
}
