using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's screen stack. changeUI shows a screen on top; a dialog keeps the screens below it
/// visible, any other screen hides them. backToLastUI hides the top screen and shows the one below
/// again. Screens report the end of their show and hide animations through onShowOver and
/// onHideOver; once every animation of a change is over, the top screen gets its input and its
/// Update back.
/// </summary>
public class UISwitcher : MonoInstance<UISwitcher>
{
	public Camera uiCamera;
	/// <summary>
	/// Cover played by UP_DOWN_DOOR switches: its hide closes over the screen, its show opens it.
	/// </summary>
	public UIShowHideAnimBase upDownDoor;

	/// <summary>
	/// True from the start of a change until its animations are over. Others may hold it too
	/// (UILottery while the wheel turns) to keep the screen from changing.
	/// </summary>
	public bool isUIChanging = false;

	private List<UIBase> uiStack = new List<UIBase>();
	private List<UIBase> shownList = new List<UIBase>();
	private List<UIBase> showingList = new List<UIBase>();
	private List<UIBase> hidingList = new List<UIBase>();
	private UIBase currentUI;
	private UIBase doorTargetUI;
	private bool isDoorAnimating = false;
	private bool hasChangePending = false;
	private bool isStableUIInputIgnored = false;

	/// <summary>
	/// With includeDialog false, the top screen that is not a dialog.
	/// </summary>
	public UIBase getCurrentUI(bool includeDialog)
	{
		if (includeDialog || currentUI == null || !currentUI.isDialog)
		{
			return currentUI;
		}
		for (int i = uiStack.Count - 1; i >= 0; i--)
		{
			if (!uiStack[i].isDialog)
			{
				return uiStack[i];
			}
		}
		return null;
	}

	public Camera GetUICamera()
	{
		if (uiCamera == null)
		{
			uiCamera = GetComponentInChildren<Camera>();
		}
		return uiCamera;
	}

	public void initUI(UIBase ui)
	{
		initUI(ui, ui.defaultSwitchType);
	}

	public void initUI(UIBase ui, CommonUISwitchAnimType animType)
	{
		initUIWithStack(new UIBase[] { ui }, animType);
	}

	/// <summary>
	/// Starts the stack afresh with list, the last entry on top, so Back walks down the list.
	/// </summary>
	public void initUIWithStack(UIBase[] list, CommonUISwitchAnimType animType)
	{
		uiStack.Clear();
		uiStack.AddRange(list);
		currentUI = list[list.Length - 1];
		startChange();

		foreach (UIBase ui in shownList.ToArray())
		{
			if (!uiStack.Contains(ui))
			{
				hideUI(ui);
			}
		}
		showStackTop();

		if (animType == CommonUISwitchAnimType.UP_DOWN_DOOR && upDownDoor != null)
		{
			openDoor();
		}
	}

	public void changeUI(UIBase ui)
	{
		if (ui == null || ui == currentUI)
		{
			return;
		}

		if (ui.defaultSwitchType == CommonUISwitchAnimType.UP_DOWN_DOOR && upDownDoor != null)
		{
			startChange();
			doorTargetUI = ui;
			isDoorAnimating = true;
			upDownDoor.onHideAnimOver = onDoorClosed;
			upDownDoor.startHide();
		}
		else
		{
			changeUIImp(ui);
		}
	}

	/// <summary>
	/// A screen kept off the stack (isAddToUIStack false) is dropped when another comes, so Back
	/// from the new one skips it.
	/// </summary>
	private void changeUIImp(UIBase ui)
	{
		UIBase lastUI = currentUI;
		startChange();

		uiStack.Remove(ui);
		if (ui.isClearUIStack)
		{
			uiStack.Clear();
		}

		if (!ui.isDialog || ui.isClearUIStack)
		{
			foreach (UIBase shown in shownList.ToArray())
			{
				if (shown != ui)
				{
					hideUI(shown);
				}
			}
		}
		else if (lastUI != null)
		{
			if (uiStack.Contains(lastUI))
			{
				lastUI.ignoreInput();
				lastUI.disableUpdate();
			}
			else
			{
				hideUI(lastUI);
			}
		}

		if (ui.isAddToUIStack)
		{
			uiStack.Add(ui);
		}
		currentUI = ui;

		if (!shownList.Contains(ui))
		{
			showUI(ui);
		}
	}

	/// <summary>
	/// On the first screen of the stack there is nothing to go back to and nothing happens.
	/// </summary>
	public void backToLastUI()
	{
		if (currentUI == null)
		{
			return;
		}

		UIBase lastUI = currentUI;
		if (uiStack.Count > 0 && uiStack[uiStack.Count - 1] == lastUI)
		{
			if (uiStack.Count == 1)
			{
				return;
			}
			uiStack.RemoveAt(uiStack.Count - 1);
		}
		else if (uiStack.Count == 0)
		{
			return;
		}

		currentUI = uiStack[uiStack.Count - 1];
		startChange();
		hideUI(lastUI);
		showStackTop();
	}

	public void extraIgnoreStableUIInput()
	{
		isStableUIInputIgnored = true;
		if (currentUI != null)
		{
			currentUI.extraIgnoreInput();
		}
	}

	public void extraAcceptStableUIInput()
	{
		isStableUIInputIgnored = false;
		if (currentUI != null && !hasChangePending)
		{
			currentUI.extraAcceptInput();
		}
	}

	public void loadScene(int index)
	{
		isUIChanging = true;
		Application.LoadLevel(index);
	}

	public void onShowOver(UIBase ui)
	{
		showingList.Remove(ui);
	}

	/// <summary>
	/// A late report for a screen shown again in the meantime is ignored.
	/// </summary>
	public void onHideOver(UIBase ui)
	{
		if (hidingList.Remove(ui))
		{
			ui.hideImp();
		}
	}

	private void onDoorClosed(UIShowHideAnimBase door)
	{
		upDownDoor.onHideAnimOver = null;
		changeUIImp(doorTargetUI);
		doorTargetUI = null;
		openDoor();
	}

	private void onDoorOpened(UIShowHideAnimBase door)
	{
		upDownDoor.onShowAnimOver = null;
		isDoorAnimating = false;
	}

	private void openDoor()
	{
		isDoorAnimating = true;
		upDownDoor.onShowAnimOver = onDoorOpened;
		upDownDoor.startShow();
	}

	private void hideUI(UIBase ui)
	{
		shownList.Remove(ui);
		showingList.Remove(ui);
		if (!hidingList.Contains(ui))
		{
			hidingList.Add(ui);
		}
		ui.ignoreInput();
		ui.disableUpdate();
		ui.hide();
	}

	private void showUI(UIBase ui)
	{
		hidingList.Remove(ui);
		shownList.Add(ui);
		if (!showingList.Contains(ui))
		{
			showingList.Add(ui);
		}
		ui.ignoreInput();
		ui.show();
	}

	/// <summary>
	/// Shows the top of the stack: the top screen, and under a dialog every screen down to the
	/// first one that is not a dialog.
	/// </summary>
	private void showStackTop()
	{
		int start = uiStack.Count - 1;
		while (start > 0 && uiStack[start].isDialog)
		{
			start--;
		}
		for (int i = start; i < uiStack.Count; i++)
		{
			if (!shownList.Contains(uiStack[i]))
			{
				showUI(uiStack[i]);
			}
		}
	}

	private void startChange()
	{
		isUIChanging = true;
		hasChangePending = true;
	}

	/// <summary>
	/// The change is finished here rather than in onShowOver, so a screen whose Start has not run
	/// yet (Start turns its Update off) still gets its Update.
	/// </summary>
	void Update()
	{
		if (hasChangePending && !isDoorAnimating && showingList.Count == 0 && hidingList.Count == 0)
		{
			hasChangePending = false;
			isUIChanging = false;
			if (currentUI != null)
			{
				currentUI.enableUpdate();
				if (!isStableUIInputIgnored)
				{
					currentUI.acceptInput();
				}
			}
		}
	}
}
