using UnityEngine;

/// <summary>
/// Empty component, presumably a marker only.
/// </summary>
public class Chargeable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
