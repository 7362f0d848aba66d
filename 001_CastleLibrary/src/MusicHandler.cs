/*
 * Mixes the area music. SetAudio swaps clips and arms a start delay, and Update recomputes pitch,
 * volume, low-pass cutoff and the main/alt crossfade every frame from smoothed values. Volume is
 * the product of fades and modifiers for song state, area level, quiet requests, jingles, the
 * encyclopedia and a running timer, clamped to 0..1. StopSong and StartSong share the stop flag,
 * so a stop requested before playback cancels the next StartSong(false).
 */
using UnityEngine;

public class MusicHandler : MonoBehaviour
{
	// Audio sources; audioMain is found automatically, the rest are set in inspector
	public AudioSource audioLullaby;
    public AudioSource audioMenu;
	public AudioSource audioAlt;
	public AudioSource[] audioIGiveACareAbout;
	/// <summary>
	/// Found in Awake on this object, before SetAudio or Update can use it.
	/// </summary>
	AudioSource audioMain;

	// Changes between crossfade tracks
	bool flipped = false;
	/// <summary>
	/// Set when StopSong is called before playback; consumed by the next start that is not hard.
	/// </summary>
	bool stop = false;

	// General volume setting, set in inspector
	public float mainVolume = 1f;
	public bool song = true; // Song vs ambience
	public float durationBeforeMusicStarts = 90f;

	// Constants
	const float volumeFadeSpeed = 0.9f;
	const float lowPassFadeSpeed = 1f;

	// Variables for running
	bool isPlayingSong = true;
	float pitch = 1f;
	float pitchTriggerModifier = 1f;
	float pitchTarget = 1f;
	float pitchTriggerModifierTarget = 1f;
	float quiet = 1f;
	float quietTarget = 1f;
	float volumeMod = 1f;
	float volumeFade = 1f;
	float lowPassFade = 1f;
	float crossFade = 1f;
	public float speedCrossFade = 5f;
	/// <summary>
	/// Delay after which Update calls StartSong; it has zero length at creation.
	/// </summary>
	Timer timerMusicStart = new Timer (0f);

	void Awake()
	{
		audioMain = GetComponent<AudioSource>();
	}

	public void SetAudio(AudioClip clip, AudioClip clipAlt, float areaPitch)
	{
		stop = false;
		flipped = false;
		// Captured before any change, so swapping clips while music is already playing still arms
		// the delay.
		bool alreadyPlaying = audioMain.isPlaying;
		pitchTriggerModifier = 1f;
		pitchTriggerModifierTarget = 1f;

		// A null clip only makes Update fade the song out; the clips and pitch stay as they were.
		if (clip == null)
		{
			isPlayingSong = false;
			return;
		}
		else
		{
			isPlayingSong = true;
			pitchTarget = areaPitch;
		}

		// For the same clip, pitch only eases toward areaPitch in Update, with no restart or
		// delay.
		if(clip != audioMain.clip)
		{
			audioMain.clip = clip;
			pitch = areaPitch;

			// The delay is armed when music was already running or for ambience; otherwise no
			// delay is set here.
			if(alreadyPlaying || !song)
				timerMusicStart.Reset (durationBeforeMusicStarts);
		}

		if(clipAlt != audioAlt.clip)
		{
			audioAlt.clip = clipAlt;
		}
	}

	public void Update()
	{
		timerMusicStart.Update ();

		// Fires once as the delay ends, as a hard start.
		if (timerMusicStart.JustDeactivated ())
			StartSong ();

		// The fades below move linearly. volumeFade at 0.9 per second takes about 1.1 seconds from
		// 0 to 1, and lowPassFade at 1 per second bottoms out at the area's minLowPass while
		// underwater.
		bool timerActive = GlobalHub.Instance.TimerActive ();
		bool underwater = GlobalHub.Instance.player.IsUnderwater ();

		// Fade out volume if needed
		if (isPlayingSong)
			volumeFade = Mathf.Clamp (volumeFade + volumeFadeSpeed * Time.deltaTime, 0, 1);
		else
			volumeFade = Mathf.Clamp (volumeFade - volumeFadeSpeed * Time.deltaTime, 0, 1);

		// Lowpass the sound if needed
		if (underwater)
			lowPassFade = Mathf.Clamp (lowPassFade - lowPassFadeSpeed * Time.deltaTime, GlobalHub.Instance.GetArea().minLowPass, 1);
		else
			lowPassFade = Mathf.Clamp (lowPassFade + lowPassFadeSpeed * Time.deltaTime, GlobalHub.Instance.GetArea().minLowPass, 1);

		// Do ambience or song volume stuff
		if (song)
			volumeMod = Mathf.Lerp (volumeMod, GlobalHub.Instance.GetArea().songVolume, 1 * Time.deltaTime);
		else
			volumeMod = Mathf.Lerp (volumeMod, GlobalHub.Instance.GetArea().ambienceVolume, 1 * Time.deltaTime);

        // Lower volume when in encyclopedia
        float encyc = MenuHandler.Instance.IsEncyclopedia() ? 0f : 1f;

		// Lower volume when survival jingle is playing
		float jinglePlaying = (StockSFX.Instance.JinglePlaying ()) ? 0.25f : 1f;

		// Change pitch if needed
		pitchTriggerModifier = Mathf.Lerp (pitchTriggerModifier, pitchTriggerModifierTarget, 5f * Time.deltaTime);

		// A running timer sets the area's timer pitch and volume directly each frame; once it
		// stops, pitch eases back toward pitchTarget.
		float volumeSelfModifier = 1f;
		if (song && timerActive)
		{
			volumeSelfModifier = GlobalHub.Instance.GetArea ().timerVolumeChange;
			pitch = GlobalHub.Instance.GetArea().timerChange;
		}
		else
			pitch = Mathf.Lerp (pitch, pitchTarget, Time.deltaTime * 1.5f);

		// An area pitch of 1.2 with a trigger modifier of 0.5 plays at 0.6.
		float totalPitch = pitch * pitchTriggerModifier;

		// Quiet if needed
		quiet = Mathf.Lerp (quiet, quietTarget, Time.deltaTime * 0.5f);

		// Set audio
		audioMain.pitch = totalPitch;
		// The alt track always matches the main pitch, so crossfading never shifts the key.
		audioAlt.pitch = audioMain.pitch;
		// Example: main 1, fade 1, quiet 0.5, area 0.8, jingle 0.25 and no timer or encyclopedia
		// gives 0.1.
		float totalVolume = mainVolume * volumeFade * quiet * volumeMod * jinglePlaying * volumeSelfModifier * encyc;
		totalVolume = Mathf.Clamp (totalVolume, 0, 1);

        if(song)
        {
            // encyc is 0 in the encyclopedia, so the menu track takes mainVolume there and
            // mainVolume minus 1 elsewhere.
            audioMenu.volume = mainVolume - encyc;
            if (audioMenu.volume == 0)
                audioMenu.Play();
        }

        // The cutoff tops out at 22000 Hz. It is lowered by lowPassFade underwater and cut to a
        // quarter while a jingle plays.
        GetComponent<AudioLowPassFilter> ().cutoffFrequency = jinglePlaying * (lowPassFade * 22000);

		// Move from main audio to the alt track
		crossFade = Mathf.Lerp (crossFade, (flipped) ? 0f : 1f, Time.deltaTime * speedCrossFade);

		// A crossFade of 1 sends everything to main, and flipped drives it toward 0, moving the
		// volume to the alt track. The two volumes always sum to totalVolume.
		audioMain.volume = (crossFade * totalVolume);
		audioAlt.volume = ((1.0f - crossFade) * totalVolume);
	}

	public void SetPitchModifier(float pitchModifier, bool slow)
	{
		pitchTriggerModifierTarget = pitchModifier;
		// With slow set, Update lerps toward the target at rate 5; otherwise the modifier jumps at
		// once.
		if (!slow)
			pitchTriggerModifier = pitchModifier;
	}

	public void Quiet(float vol)
	{
		// quiet eases toward this at half the frame-time rate, so a change takes several seconds
		// to settle.
		quietTarget = vol;
	}

	public void StopSong()
	{
		// When nothing is playing, the stop is remembered so that a pending StartSong(false) is
		// cancelled instead.
		if (audioMain.isPlaying)
		{
			audioMain.Stop();
			audioAlt.Stop();
		}
		else
			stop = true;
	}

	public void StartSong(bool hard = true)
	{
		// A hard start clears any remembered stop, so only StartSong(false) can be cancelled.
		if (hard)
			stop = false;

		if (stop)
		{
			Debug.Log ("Stopped music from starting due to cutscene event");
			// One cancelled start uses up the remembered stop.
			stop = false;
		}
		else if (audioMain.isPlaying)
			Debug.LogWarning ("Song already started, won't play again");
		else
		{
			audioMain.Play();
			// Both tracks start together so their positions stay aligned for the crossfade.
			audioAlt.Play();
		}
	}

	public void FlipAudio(bool flipped)
	{
		// Only sets the crossfade direction; Update performs the fade at speedCrossFade.
		this.flipped = flipped;
	}
}
