/*
 * Lays out its child pages side by side, 800 units apart, slides between them when flipped, scales
 * itself in and out, and escapes to another screen. Open must come first: it starts scaling up,
 * binds the Exit, Escape and Flip actions, opens the pages and sets the flip arrows. MenuUpdate
 * then reads input, places the pages and runs PageUpdate on the current page only.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour
{
	//Configurable
	public bool pauseWhileActive = true;
	public bool canEscape = true;
	public bool savePrefsOnExit;

	//References
	public PlayerInput playerInput;
	public Image flipLeftImage;
	public Image flipRightImage;
	public Menu escapeMenu;

	//Cache
	private Vector2Int pageIndexBounds;
	private float pageStartXPosition;
	private Page[] pages;

	//Constants
	private readonly float MENU_SCALE_SPEED = 3;
	private readonly float MENU_WIDTH = 800;

	//Control
	protected int pageIndex;
	protected int pageIndexPrev;
	/// <summary>
	/// Counts down the page slide; HandleFlip ignores flips while it is active and restarts it with
	/// timeToPageFlip.
	/// </summary>
	protected Timer pageFlipTimer = new Timer(30);
	protected float timeToPageFlip = 30;

	private InputAction flipAction;
	private InputAction exitAction;
	private InputAction escapeAction;

	private bool scalingUp;
	private float scaleCurrent;

	public virtual void Update()
	{
		//Handles page positions
		pageFlipTimer.UpdateFixed();

		//Scale menu
		float scaleChange = (scalingUp ? 1 : -1) * MENU_SCALE_SPEED * Time.unscaledDeltaTime;
		scaleCurrent += scaleChange;
		scaleCurrent = Mathf.Clamp(scaleCurrent, 0, 1);
		transform.localScale = Vector3.one * scaleCurrent;
	}

	public virtual void MenuUpdate()
	{
		Vector2 move = flipAction.ReadValue<Vector2>();
		if (flipAction.WasPressedThisFrame() && CastleLibrary.DoesInputExceedDeadZones(move))
		{
			HandleFlip((int)Mathf.Sign(move.x));
		}

		if(exitAction.WasPressedThisFrame()) 
		{
			HandleEscape();
			// Escaping returns early, so the pages are not placed or updated on that frame.
			return;
		}

		if (escapeAction.WasPressedThisFrame())
		{
			HandleEscape();
			return;
		}

		int pageOffset = 0;
		// With the menu at x 0 and pageIndex 2 the target is -1600, which puts the third page at
		// 0.
		float startingXPosition = GetComponent<RectTransform>().anchoredPosition.x - MENU_WIDTH*pageIndex;

		//Lerp positions instead of snapping page position
		pageStartXPosition = Mathf.Lerp(pageStartXPosition, startingXPosition, CastleLibrary.EaseInAndOut(pageFlipTimer.GetPercent()));
		foreach (Page page in pages)
		{
			page.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(pageStartXPosition + MENU_WIDTH * pageOffset, 0);
			
			pageOffset++;
		}

		GetPage().PageUpdate();
	}

	protected virtual void HandleFlip(int move)
	{
		if (pageFlipTimer.Active())
		{
			return;
		}

		pageIndexPrev = pageIndex;
		// The lower bound stays 0. A flip past either end leaves the index unchanged, and then no
		// sound or slide plays.
		pageIndex = Mathf.Clamp(pageIndex + move, pageIndexBounds.x, pageIndexBounds.y);
		if(flipLeftImage && flipRightImage)
		{
			flipLeftImage.gameObject.SetActive(pageIndex > pageIndexBounds.x);
			flipRightImage.gameObject.SetActive(pageIndex < pageIndexBounds.y);
		}

		if(pageIndex != pageIndexPrev)
		{
			MenuHandler.Instance.menuPageFlip.Play();
			pageFlipTimer.Reset(timeToPageFlip);
		}
	}

	protected Page GetPage()
	{
		return pages[pageIndex];
	}

	public void HandleEscape()
	{
		Escape();
	}

	public virtual void Escape()
	{
		if(!canEscape)
		{
			Debug.Log("This menu cannot be escaped", this);
			return;
		}

		//Save prefs
		if(savePrefsOnExit)
		{
			PlayerPrefHandler.Instance.Save();
		}

		// Without an escape target the whole menu closes.
		if (escapeMenu == null)
		{
			Debug.Log("Escape menu is null", this);
			//Close the menu
			MenuHandler.Instance.CloseMenu();
			return;
		}

		MenuHandler.Instance.SetMenu(escapeMenu, true);
	}

	public virtual void Close()
	{
		scalingUp = false;
	}

	public virtual void Open()
	{
		scalingUp = true;
		InitActions();
		InitPages();
		// A zero flip only sets the arrows and re-clamps pageIndex, which is kept from the last
		// opening, to the current page count.
		HandleFlip(0);
	}

	protected virtual void InitActions()
	{
		if(playerInput == null) 
		{
			Debug.LogError("Player input is not set. Menu will not function correctly", this);
			return;
		}

		exitAction = playerInput.actions.FindAction("Exit");
		escapeAction = playerInput.actions.FindAction("Escape");
		flipAction = playerInput.actions.FindAction("Flip");

		Debug.Log("Initialized actions.\n Exit Action: " + exitAction.name + "\n Flip Action: " + flipAction.name, this);
	}

	private void InitPages()
	{
		pages = GetComponentsInChildren<Page>();
		if (pages.Length == 0)
		{
			Debug.LogError("No pages present in this menu. Will not function", this);
			return;
		}

		foreach(Page page in pages)
		{
			page.Open();
		}

		pageIndexBounds.y = pages.Length - 1;
		Debug.Log("Initialized pages. Amount: " + pages.Length);
	}
}
