using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger
	{
	    OnClick,				// send forward on releasing the press (left mouse button)
		OnHover,				// direction depends on whether it's the mouse is inside the tween's collider or not (uses UICamera)
		OnPress,				// direction depends on whether it's the mouse button is pressed or not (left mouse button)
		OnHoverTrue,			// if the mouse enters the tween's collider or not (uses UICamera)
		OnHoverFalse,			// if the mouse leaves the tween's collider or not (uses UICamera)
		OnPressTrue,			// if the left mouse button is pressed over the tween's collider or not
		OnPressFalse,			// if the left mouse button is released over the tween's collider or not
		OnActivate,				// direction depends on whether the tween is active or not (uses EnableCondition and DisableCondition)
		OnActivateTrue,			// whenever the object is enabled
		OnActivateFalse,		// whenever the object is disabled
		OnDoubleClick,			// send forward on double-releasing the press (left mouse button)
		OnSelect,				// send forward when the object is selected with the mouse (uses UICamera)
		OnSelectTrue,			// whenever an object is selected with mouse
		OnSelectFalse,			// whenever an object is deselected with mouse
	}

	/// <summary>
	/// The values are signed, so Reverse and Forward are -1 and +1, with Toggle as 0 between them.
	/// </summary>
	public enum Direction
	{
		Reverse		= -1,
		Toggle		= 0,
		Forward		= 1,
	}

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing takes 0 implicitly, so it is the default for a field of this type.
		/// </summary>
		DoNothing,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// These values mirror Direction, with -1 pairing with Reverse and 1 with Forward. Keep both
	/// enums in step if either is renumbered.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}
}
