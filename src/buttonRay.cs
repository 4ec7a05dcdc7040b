using UnityEngine;

// Button of the menus and of the race: button_pro latches stateDown on press and stateUp on release;
// here stateUp is kept only for a release over the button, and state is true while it is held.
[System.Serializable]
public class buttonRay : button_pro
{
	public bool state;

	public override void OnMouseDown()
	{
		base.OnMouseDown();
		state = true;
	}

	public override void OnMouseUp()
	{
		// A release after the pointer has left finds state already false, so stateUp stays unset.
		if (state) base.OnMouseUp();
		state = false;
	}

	public override void OnMouseExit()
	{
		base.OnMouseExit();
		state = false;
	}
}
