/*
 * Records the toy's start position and, once it falls below y -2, puts it back one unit above that
 * spot.
 */
using UnityEngine;

public class DioramaToy : MonoBehaviour {
	private Vector3 basePosition;
	public DioramaToyType type;

	public enum DioramaToyType{
		SPHERE, CYLINDER, PRISM
	}

	public void Start(){
		basePosition = transform.position;
	}
	
	public void Update(){
		if(transform.position.y < -2){
			transform.position = basePosition  + Vector3.up;
		}
	}
}
