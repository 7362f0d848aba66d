/*
 * Holds a RotateCube reference and a strength; its Start and Update are empty.
 */
using UnityEngine;

public class Whirlpool : MonoBehaviour
{
    public RotateCube rotateCube;
    public float strength;

    void Start()
    {

    }

    void Update()
    {

    }
}
