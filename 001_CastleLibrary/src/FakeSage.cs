/*
 * Enemy that hovers above the player at a fixed offset and cycles between two timers. When the
 * wait timer ends, it plays Swing, clears any stun and starts the spawn timer. When that timer
 * ends, it launches a MimicEgg and restarts the wait. A hit stuns it, freezing movement and
 * setting the wait to timeHit. Cutscene whacks only restart the wait. Timers and movement pause
 * while a cutscene runs.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;

public class FakeSage : NPC {
	public MimicEgg projectile;
	public int timeSpawnProjectile = 60, timeWait = 60, timeHit = 90;
	public float velocityTracking = 0.2f, speedLerp = 1.6f, height = 8f, offsetZ = 8f;
	public float offsetX = 0;
	public GameObject fxTeleport;

	private Timer timerSpawnProjectile = new Timer(0), timerWait = new Timer(0);
	private Animator animator;
	private float positionYTarget;
	private bool stunned = false;
	

	public void Awake(){
		animator = GetComponentInChildren<Animator>();
		// Starting the wait here begins the first swing-and-throw cycle.
		Activate();
	}

	
	public void Update(){
		
		base.Update();

		if(GlobalHub.Instance.CutsceneActive())
			return;

		timerSpawnProjectile.Update();
		timerWait.Update();

		// The stun always lasts until the wait ends, whether the wait was normal or set by a hit.
		if(timerWait.JustDeactivated()){
			GetComponentInChildren<Animator>().Play("Swing");
			timerSpawnProjectile.Reset(timeSpawnProjectile);
			stunned = false;
		}

		if(timerSpawnProjectile.JustDeactivated()){
			SpawnProjectile(projectile);
			timerWait.Reset(timeWait);
		}

		if(!stunned){
			//move towards player
			Vector3 newPosition = transform.position;
			Vector3 playerPos = GlobalHub.Instance.player.transform.position;
			newPosition.x = playerPos.x + offsetX;
			newPosition.z = playerPos.z + offsetZ;

			// raycast up to see if theres stuff above us
			RaycastHit hit;
			// The ray starts 100 above and 2 ahead in z and reaches 200 down on the Default layer,
			// so it finds the highest surface over the sage.
			Vector3 rayStart = transform.position + new Vector3(0, 100, 2);
			Physics.Raycast(new Ray(rayStart, Vector3.down), out hit, 200, 1 << LayerMask.NameToLayer("Default"));
			float maybeY = hit.point.y;
			// thats all above you, get player y
			float playerY = GlobalHub.Instance.GetPlayer().transform.position.y;
			// The target uses the higher of the hit and the player: hit y 5 and player y 2 give 5,
			// and with height 8 the sage hovers at 13.
			if(hit.collider != null){ positionYTarget = Mathf.Max(maybeY, playerY); }else{ positionYTarget = playerY;}

			Vector3 finalPosition = new Vector3(newPosition.x, positionYTarget + height, newPosition.z);
			
			// Lerping by speedLerp times deltaTime closes that fraction of the remaining gap each
			// frame, which gives an eased approach.
			transform.position = Vector3.Lerp(transform.position, finalPosition, speedLerp * Time.deltaTime);
		}
	}

	private void SpawnProjectile(MimicEgg prefab){
		// The egg spawns as a child to take the sage's pose, moves 3.2 units forward, and is then
		// unparented so it moves on its own.
		MimicEgg instance = Instantiate(prefab, transform);
		instance.transform.position += transform.forward*3.2f;
		instance.SetCourse(velocityTracking);
		instance.transform.SetParent(null);
	}

	public void Hit(String anim = "Hit"){
		timerWait.Reset(timeHit);
		GetComponentInChildren<Animator>().Play(anim);
		stunned = true;
	}

	public void Activate(){
		timerWait.Reset(timeWait);
	}

	protected override bool HandleWhack(Whackable.WhackType type, GameObject source) {
		//cutscene whacks only restart the wait timer
		if(type.Equals(Whackable.WhackType.CUTSCENE))
			timerWait.Reset();
		
		//other whacks do this
		else
			Hit();
		return true;
	}

	public override void Interact(){}
	public override void SetDefaultAnimation(){}

}
