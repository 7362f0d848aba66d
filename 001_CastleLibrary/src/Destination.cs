/*
 * Empty marker component; its transform serves as a warp destination.
 */
using UnityEngine;

public class Destination : MonoBehaviour {}
