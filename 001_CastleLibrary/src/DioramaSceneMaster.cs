/*
 * Each activation finds the sphere, cylinder and prism toys within six units. It checks them
 * against the first unsolved puzzle of three and plays that puzzle's success or failure cutscene.
 * The puzzles must be solved in order: a success sets that puzzle's field, so the next activation
 * checks the next puzzle. Once all three are solved, activation plays nothing. These fields are
 * plain members, and LoadStateA/B leave them untouched.
 */
using UnityEngine;

public class DioramaSceneMaster : Activation {
	public Cutscene success1;
	public Cutscene success2;
	public Cutscene success3;
	public Cutscene failure1;
	public Cutscene failure2;
	public Cutscene failure3;
	
	private float radius = 6f;
	private bool scene1;
	private bool scene2;
	private bool scene3;
	
	public override void Activate(){
		Save save = GlobalHub.Instance.GetSave();

		DioramaToy sphere = null, cylinder = null, prism = null;
		Collider[] objs = Physics.OverlapSphere(transform.position, radius); 

		// If several toys of one type are in range, the last collider returned wins.
		foreach(Collider c in objs){
			DioramaToy toy = c.GetComponent<DioramaToy>();
			if(toy){
				if(toy.type.Equals(DioramaToy.DioramaToyType.SPHERE))
					sphere = toy;
				if(toy.type.Equals(DioramaToy.DioramaToyType.CYLINDER))
					cylinder = toy;
				if(toy.type.Equals(DioramaToy.DioramaToyType.PRISM))
					prism = toy;
			}
		}

		if(!scene1){
			if(CheckScene1(sphere, cylinder, prism)){
				GlobalHub.Instance.SetCutscene(success1);
				scene1 = true;
			}else{
				GlobalHub.Instance.SetCutscene(failure1);
			}
				
		}else if(!scene2){
			if(CheckScene2(sphere, cylinder, prism)){
				GlobalHub.Instance.SetCutscene(success2);
				scene2 = true;
			}else{
				GlobalHub.Instance.SetCutscene(failure2);
			}
		}else if(!scene3){
			if(CheckScene3(sphere, cylinder, prism)){
				GlobalHub.Instance.SetCutscene(success3);
				scene3 = true;
			}else{
				GlobalHub.Instance.SetCutscene(failure3);
			}

		}

	}

	private bool CheckScene1(DioramaToy sphere, DioramaToy cylinder, DioramaToy prism){
		if(!sphere || !prism){
			print("Scene1 failed: No sphere or no prism");
			return false;
		}

		// Passes when the sphere's z is at most the prism's z, so sphere z 1 with prism z 3 passes
		// and sphere z 4 fails.
		if(sphere.transform.position.z > prism.transform.position.z){
			print("Scene1 failed: sphere is not north of prism");
			return false;
		}

		return true;
	}

	private bool CheckScene2(DioramaToy sphere, DioramaToy cylinder, DioramaToy prism){
		if(!sphere || !cylinder){
			print("Scene2 failed: No sphere or no cylinder");
			return false;
		}

		if(sphere.transform.position.z > cylinder.transform.position.z){
			print("Scene2 failed: sphere is not north of cylinder");
			return false;
		}

		return true;
	}

	private bool CheckScene3(DioramaToy sphere, DioramaToy cylinder, DioramaToy prism){
		if(!sphere || !cylinder || !prism){
			print("Scene3 failed: Missing at least one of the objects");
			return false;
		}

		// The sphere must sit at least 0.35 above the cylinder: a cylinder at y 1.0 needs the
		// sphere at y 1.35 or higher.
		if(sphere.transform.position.y-.35f < cylinder.transform.position.y){
			print("Scene3 failed: sphere is not high enough above cylinder");
			return false;
		}

		// Both this check and the next require an x no greater than the prism's, and equal x
		// passes.
		if(sphere.transform.position.x > prism.transform.position.x){
			print("Scene3 failed: sphere is not east of prism");
			return false;
		}

		if(cylinder.transform.position.x > prism.transform.position.x){
			print("Scene3 failed: cylinder is not east of prism");
			return false;
		}

		return true;
	}
	


	protected override void LoadStateA() {}
	protected override void LoadStateB() {}
}
