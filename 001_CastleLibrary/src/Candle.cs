using UnityEngine;

/// <summary>
/// Marker only; CandleHolder counts these children, and a destroyed one counts as snuffed.
/// </summary>
public class Candle : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
