/*
 * Moves a cursor image over the MenuOption children of one page and reports cursor moves back to
 * the owning menu. Open collects and opens the options, then snaps the cursor onto the selected
 * one. HandleMove, driven by Menu, steps the index and restarts the slide timer, and PageUpdate,
 * run each menu frame for the visible page, eases the image from the old position to the new one.
 * The lower index bound is never assigned here, so it stays 0.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class CursorPage : Page
{
	//References
	public Image cursorImage;
	public AudioSource menuMoveSpecialSFX;
	public Encyclopedia parentMenu;

	//Configurable
	public int cursorMargin = 32;
	public int optionRowWidth = 1;

	//Cache
	protected MenuOption[] menuOptions;

	protected Vector2Int cursorIndexBounds;
	private Vector2 cursorImagePositionPrev;
	private Vector2 cursorImagePositionCurrent;

	//States
	private int cursorIndex;

	private Timer cursorMovementTimer = new Timer(12);
	private const float overshootLimit = 0.5f;
	private const float overshotExponent = 2.5f;

	public override void Open()
	{
		menuOptions = GetComponentsInChildren<MenuOption>();
		foreach(MenuOption mo in menuOptions)
		{
			mo.Open();
		}
		Debug.Log("Set menu options. Length: " + menuOptions.Length, this);

		cursorIndexBounds.y = menuOptions.Length - 1;
		SetCursorImagePosition();
		// Copying the position here makes the cursor start on the selected option instead of sliding
		// in.
		cursorImagePositionPrev = cursorImagePositionCurrent;
		cursorImage.rectTransform.anchoredPosition = cursorImagePositionCurrent;
	}

	/// <summary>
	/// Returns whether or not move was handled.
	/// </summary>
	public bool HandleMove(Vector2 move)
	{
		int cursorIndexPrev = cursorIndex;

		int moveX = 0;
		int moveY = 0;

		// Vertical input wins over horizontal. A vertical step jumps a whole row, and up lowers
		// the index: with optionRowWidth 3 at index 4, up gives 4 - 3 = 1 and right gives 5.
		if(Mathf.Abs(move.y) > 0.1f)
		{
			moveY = (int)Mathf.Sign(move.y) * optionRowWidth;
		} else if(Mathf.Abs(move.x) > 0.1f && optionRowWidth > 1)
		{
			//Don't handle moveX if row width does not afford left/right cursor movement
			moveX = (int)Mathf.Sign(move.x);
		}

		print("MoveX: " + moveX + " MoveY: " + -moveY);
		int cursorIndexNew = cursorIndex + moveX + -moveY;
		int cursorIndexClamped = cursorIndexNew;
		cursorIndexClamped = Mathf.Clamp(cursorIndexClamped, GetCursorIndexMin(), GetCursorIndexMax());

		//Only play sound if cursor successfully changes position
		if(cursorIndexNew == cursorIndexClamped) 
		{
			if(cursorIndexClamped != cursorIndexPrev)
			{
				cursorIndex = cursorIndexClamped;
				SetCursorImagePosition();

				if(menuMoveSpecialSFX)
				{
					menuMoveSpecialSFX.Play();
				} else
				{
					MenuHandler.Instance.menuMove.Play();
				}
				cursorMovementTimer.Reset();
				if (parentMenu)
				{
					parentMenu.ChangeActiveEntry();
				}
				return true;
			}
		}
		return false;
	}

	private void SetCursorImagePosition()
	{
		MenuOption mo = GetMenuOption();
		// Calling Awake directly makes sure the option's BG has been looked up before GetBG reads
		// it.
		mo.Awake();
		cursorImagePositionPrev = cursorImagePositionCurrent;
		cursorImagePositionCurrent = mo.GetComponentInParent<RectTransform>().anchoredPosition;

		//Don't offset cursor position if BG does not exist
		MaskableGraphic image = mo.GetBG();
		if (!image)
		{
			return;
		}
		float bgWidth = image.GetComponent<RectTransform>().rect.width;
		// Puts the cursor left of the background: a 200-wide BG with a margin of 32 moves it 132
		// to the left.
		cursorImagePositionCurrent.x -= (bgWidth / 2 + cursorMargin);
	}

	public override void PageUpdate()
	{
		cursorMovementTimer.UpdateFixed();

		float t = cursorMovementTimer.GetPercent();
		t = Mathf.Clamp(t, 0, 1);
		t = CastleLibrary.GetTransition(t, CastleLibrary.ZoomType.SLOWDOWN);

		// t is clamped before the transition but not after, so the unclamped lerp keeps whatever
		// range the transition returns.
		cursorImage.rectTransform.anchoredPosition = LerpWithoutClamp(cursorImagePositionPrev, cursorImagePositionCurrent, t);
	}

	//Lerp without clamp
	private Vector2 LerpWithoutClamp(Vector2 A, Vector2 B, float t)
	{
		return A + (B - A) * t;
	}

	//Accessors
	public MenuOption GetMenuOption()
	{
		return menuOptions[cursorIndex];
	}

	public int GetCursorIndexMin()
	{
		return cursorIndexBounds.x;
	}

	public int GetCursorIndexMax()
	{
		return cursorIndexBounds.y;
	}
}
