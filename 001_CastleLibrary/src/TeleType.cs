/*
 * Reveals a TextMeshPro string one character at a time, slowing after punctuation and playing
 * pitched typing sounds. StartIncrementingCharacters must run first for each line: it resets the
 * counter and reads the line's length, pitch and autoComplete setting. Update then advances a
 * float counter each frame and sets maxVisibleCharacters from it. Dialog code polls
 * AllCharacterVisible and AutoCompleteReady, and can call InputAllCharacters to skip to the end.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TeleType : MonoBehaviour
{
	public float textSpeed = 30f;
	private TextMeshProUGUI m_textMeshPro;

	private float counter;
	private int textSoundCount, length;

	private static readonly int waitAfterFinishBase = 30;
	private int waitAfterFinish = 1;
	private bool allCharactersVisible, autoComplete, autoCompleteReady;

	private bool makingSounds;

	private float pitch = 1;
	private Color color = Color.blue;

	private char lastShownChar = ' ';
	private readonly List<char> stopChars = new List<char>(new char[] { ',', '.', '-', '!', '?', ':', ';' });

	public void StartIncrementingCharacters(string text, DialogSetting setting, Dialog dialog)
	{
		allCharactersVisible = false;
		autoCompleteReady = false;

		makingSounds = true;

		textSoundCount = 0;
		counter = 0;
		m_textMeshPro = gameObject.GetComponent<TextMeshProUGUI>();

		// The counter must pass the text length plus 30 before auto-complete is ready; for 40
		// characters at textSpeed 30 that is 70 units, about 2.3 seconds with no punctuation.
		waitAfterFinish = waitAfterFinishBase + text.Length;
		length = text.Length;

		pitch = setting.pitch;

		autoComplete = dialog.autoComplete;
	}

	public void Update()
	{
		m_textMeshPro = gameObject.GetComponent<TextMeshProUGUI>();
		int characterCount = m_textMeshPro.textInfo.characterCount;

		int dispCharacterCount = (int)counter;
		// The check uses strictly greater, so the all-visible flag and the end of the sounds come
		// one counter unit after the last character appears.
		if (dispCharacterCount > characterCount)
		{
			//All characters shown; stop the typing sounds
			m_textMeshPro.maxVisibleCharacters = characterCount;
			allCharactersVisible = true;
			makingSounds = false;
		}
		else
		{
			//Display display textmesh with up to "dispCaracterCount" letters
			m_textMeshPro.maxVisibleCharacters = dispCharacterCount;
		}

		if (dispCharacterCount > 0)
			try
			{
				// The most recently revealed character. If indexing fails, the previous lastShownChar
				// is kept.
				lastShownChar = m_textMeshPro.text[dispCharacterCount - 1];
			}
			catch { }

		if (counter > waitAfterFinish)
			autoCompleteReady = true;

		// After a comma, full stop and the like the counter runs at a quarter of the speed, which
		// gives a short pause.
		float textSpeedToUse = stopChars.Contains(lastShownChar) ? 0.25f : 1;
		counter += Time.deltaTime * textSpeed * textSpeedToUse; //uses wider scope variable so Text script can skip to end

		// A sound needs dispCharacterCount at least two past the last one that played, so with no
		// skips sounds land on characters 2, 4, 6 and so on.
		if (textSoundCount < dispCharacterCount - 1 && makingSounds) //Sometimes counter rises 2+ from 1 textmesh to another...
		{
			// Each sound's pitch is randomised to between 0.95 and 1.05 times the setting's pitch.
			GetComponent<AudioSource>().pitch = pitch * (Random.value * 0.1f + 0.95f);
			GetComponent<AudioSource>().Play();
			textSoundCount = dispCharacterCount;
		}
	}

	public bool AllCharacterVisible()
	{
		return allCharactersVisible;
	}

	public bool AutoComplete() { return autoComplete; }

	public bool AutoCompleteReady() { return autoCompleteReady; }

	public void InputAllCharacters()
	{
		// The next Update then shows every character, because the counter already equals the full
		// length.
		counter = length;
		allCharactersVisible = true;
	}
}
