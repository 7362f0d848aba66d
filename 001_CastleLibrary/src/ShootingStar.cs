using UnityEngine;

public class ShootingStar : Whackable
{
	public Rotate holder;
	public GameObject fireParticles, iceParticles, hurtObject, smoofFX, normalModel, extinguishedModel;
	public GameObject crackleSFX;

	public GrowFromNothingActivation act1, act2; //First is for the ice block - it has a cool little reveal thing. Second is for fellas which have the ice out of the way



	private bool activated;
	protected override bool HandleWhack(WhackType type, GameObject source)
	{
		// act2 fires on every whack, including repeats.
		act2.Activate();

		// Every whack after the first returns false and changes nothing else.
		if (activated)
			return false;

		activated = true;

		//slows to half speed
		if (holder)
			holder.speed /= 2;

		//Shows ice FX
		act1.Activate();
		fireParticles.SetActive(false);
		iceParticles.SetActive(true);
		hurtObject.SetActive(false);

		Instantiate(smoofFX).transform.position = transform.position;
		crackleSFX.SetActive(false);

		return true;
	}
}
