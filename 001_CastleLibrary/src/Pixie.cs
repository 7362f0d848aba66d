/*
 * Each LateUpdate, after the other updates, sets its rotation to the main camera's rotation so it
 * matches the view.
 */
using UnityEngine;

public class Pixie : MonoBehaviour
{
    private float spin;
    public float spinAmount;

    public void LateUpdate()
    {
        spin += spinAmount * Time.deltaTime;

        Quaternion init = Camera.main.transform.rotation;

        Quaternion endQ = Camera.main.transform.rotation;
        init = Quaternion.Lerp(transform.rotation, endQ, spinAmount % 1);

        transform.rotation = Camera.main.transform.rotation;
    }
}
