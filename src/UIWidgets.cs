using UnityEngine;

/// <summary>
/// Base for the widgets of a screen. UIBase calls init on every widget, then postInit, and onHide
/// when the screen hides; UIGroup forwards the start and end of its animations.
/// </summary>
public class UIWidgets : MonoBehaviour
{
	/// <summary>
	/// While set, widgets and buttons ignore touches; UILottery sets it while the wheel turns.
	/// </summary>
	public static bool isAllIgnoreInput = false;

	public virtual void init()
	{
	}

	public virtual void postInit()
	{
	}

	public virtual void onHide()
	{
	}

	public virtual void onStartAnim()
	{
	}

	public virtual void onEndAnim()
	{
	}
}
