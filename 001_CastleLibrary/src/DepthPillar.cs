/*
 * Runs the cutscene whack only while the parent Raise is activated, and returns false otherwise.
 */
using UnityEngine;

public class DepthPillar : WhackForCutscene{
	protected override bool HandleWhack(Whackable.WhackType type, GameObject source){
		if(GetComponentInParent<Raise>().activated){
			base.HandleWhack(type, source);
			return true;
		}else{
			return false;
		}
	}
}
