/*
 * Adds cursor movement and selection to MenuScreen for pages that are CursorPages. Each MenuUpdate
 * turns increases in stick deflection into single moves, spaced out by inputTimer, and a press of
 * the "Jump" action into HandleSelect on the option under the cursor.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public abstract class Menu : MenuScreen
{
	protected InputAction moveAction;
	protected InputAction inputAction;

	private Vector2 movePrevious;
	private Vector2 moveStored;

	protected Timer inputTimer = new Timer(14);

	public override void Update()
	{
		base.Update();
		inputTimer.UpdateFixed();
	}

	public override void MenuUpdate()
	{
		base.MenuUpdate();

		if(GetPage() is CursorPage cp)
		{
			Vector2 move = moveAction.ReadValue<Vector2>();
			Vector2 moveDifference = (move - movePrevious);

			// Only growth counts: releasing from y 1 to 0 gives a difference of -1, which is
			// zeroed so it is not read as a move down, and a steady hold gives 0, so each move
			// needs a fresh push.
			if(Mathf.Abs(move.x) < Mathf.Abs(movePrevious.x))
			{
				moveDifference.x = 0;
			}
			if(Mathf.Abs(move.y) < Mathf.Abs(movePrevious.y))
			{
				moveDifference.y = 0;
			}

			if(CastleLibrary.DoesInputExceedDeadZones(moveDifference)) 
			{
				if(!inputTimer.Active())
				{

					if (cp.HandleMove(moveDifference))
					{
						// Only a real move restarts the delay, so a blocked move at the end of the
						// list does not hold back the next one.
						inputTimer.Reset();
					}
					moveStored = new Vector2();
				} else
				{
					moveStored = moveDifference;
				}
			}

			movePrevious = move;
		}

		bool pressed = inputAction.WasPressedThisFrame();
		bool held = inputAction.IsPressed();
		if (pressed)
		{
			HandleInput(held);
		}
	}

	protected void HandleInput(bool inputHeld)
	{
		MenuOption menuOption = GetMenuOption();
		if (menuOption == null)
		{
			Debug.LogError("Menu option is null", this);
			return;
		}
		if (menuOption.HandleSelect())
		{
			MenuHandler.Instance.menuSelect.Play();
		}
	}

	protected MenuOption GetMenuOption()
	{
		if(GetPage() is CursorPage cp)
		{
			return cp.GetMenuOption();
		}
		return null;
	}

	protected override void InitActions()
	{
		base.InitActions();
		if (playerInput == null)
		{
			Debug.LogError("Player input is not set. Menu will not function correctly", this);
			return;
		}

		moveAction = playerInput.actions.FindAction("Move");
		inputAction = playerInput.actions.FindAction("Jump");
		Debug.Log("Initialized actions.\n Move Action: " + moveAction.name + "\n Input Action: " + inputAction.name, this);
	}
}
