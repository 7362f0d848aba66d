/*
 * On each enable, scales the object from its Awake scale by minScale plus scalePow per saved
 * fella: 4 fellas give 0.5 + 0.2 = 0.7.
 */
using UnityEngine;

public class FellaBasedScale : MonoBehaviour {
	public float minScale = 0.5f, scalePow = 0.05f;
	private Vector3 localScale;
	
	private void Awake(){
		localScale = transform.localScale;
	}

	private void OnEnable(){
		float scale = minScale + GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.FELLA)*scalePow;
		transform.localScale = localScale * scale;
	}
}
