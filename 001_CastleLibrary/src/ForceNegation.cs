/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class ForceNegation : MonoBehaviour {
    

    private void Start() {

    }

    private void Update() {

    }
}
