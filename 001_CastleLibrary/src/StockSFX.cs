/*
 * Shared holder of common sound sources, reached through the static Instance that Start assigns.
 * JinglePlaying reports whether any of five particular jingles is sounding, and MusicHandler uses
 * that to duck the music and its low-pass cutoff.
 */
using UnityEngine;

public class StockSFX : MonoBehaviour {
    public AudioSource boing;
    public AudioSource click;
    public AudioSource scrape;
    public AudioSource chime;
    public AudioSource thankYou;
    public AudioSource whistleUp;
    public AudioSource whistleDown;
    public AudioSource jingleGood;
    public AudioSource jingleGoodShort;
    public AudioSource jingleBad;
    public AudioSource jingleCollectTiny;
    public AudioSource jingleAllNotes;
    public AudioSource jingleCollectSmall;
    public AudioSource jingleCollectLarge;
    public AudioSource jingleMystery;
    public AudioSource jingleDie;
    public AudioSource jingleAllFellas;
    public AudioSource jingleHorror;
    public AudioSource warpWorld;
    public AudioSource warpPit;
    public AudioSource warpGoInside;
    public AudioSource warpGoOutside;
    public AudioSource warpPainting;

    public static StockSFX Instance
    {
        get; private set;
    }

	// Use this for initialization
	void Start ()
    {
        // Assigned in Start, so Instance is still null during any Awake and before this Start has
        // run.
        Instance = this;
	}
	
	public bool JinglePlaying()
	{
		// Only these five jingles count, so the short, tiny, bad and other jingles do not duck the
		// music.
		return jingleGood.isPlaying || jingleMystery.isPlaying || jingleCollectLarge.isPlaying || jingleDie.isPlaying || jingleAllFellas.isPlaying;
	}
}
