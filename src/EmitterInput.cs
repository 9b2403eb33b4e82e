using UnityEngine;

/// <summary>
/// Input of the playing screen's weapon buttons: pressing the fire button starts the current
/// emitter's persist emit and a single emit, releasing it ends the persist emit (presses are ignored
/// while the input is disabled); releasing the hand grenade or landmine button throws a grenade or
/// sets a mine where the view looks.
/// </summary>
public class EmitterInput : MonoBehaviour
{
	public Emitter emitter;
	public bool isInputEnabled = true;

	public float handGrenadeDistance = 14.0f;
	public float landmineDistance = 7.0f;

	private GameObject fireButton;
	private GameObject handGrenadeButton;
	private GameObject landmineButton;
	private bool isFirePressed = false;

	public void disableInput()
	{
		isInputEnabled = false;
	}

	public void enableInput()
	{
		isInputEnabled = true;
	}

	private bool isPlaying()
	{
		GameStateController owner = MonoInstance<GameStateController>.instance;
		return owner != null && !owner.hasOver && !owner.isPauseGame
			&& owner.stateMachine != null && owner.stateMachine.isInState(GameStatePlaying.getInstance());
	}

	/// <summary>
	/// Ground point straight ahead of the view, distance metres from the car.
	/// </summary>
	private Vector3 getViewGroundPos(float distance)
	{
		Vector3 forward = Camera.main.transform.forward;
		forward.y = 0;
		if (forward.sqrMagnitude < 0.0001f)
		{
			forward = Vector3.forward;
		}
		return forward.normalized * distance;
	}

	private void onFirePress(GameObject bt, bool isPressed)
	{
		if (emitter == null)
			return;

		if (isPressed)
		{
			if (!isInputEnabled || !isPlaying())
				return;

			// each weapon answers the calls it fires on: the gun and the laser the persist ones, the
			// rocket and the shock wave the single one
			isFirePressed = true;
			emitter.onStartPersistEmit();
			emitter.onSingleEmit();
		}
		else if (isFirePressed)
		{
			isFirePressed = false;
			emitter.onEndPersistEmit();
		}
	}

	private void onItemPress(GameObject bt, bool isPressed)
	{
		if (isPressed || !isPlaying())
			return;

		if (bt == handGrenadeButton)
		{
			useItem(ItemType.HAND_GRENADE);
		}
		else if (bt == landmineButton)
		{
			useItem(ItemType.LANDMINE);
		}
	}

	private void registerButtons()
	{
		UIPlayingGetter uiGetter = UIPlaying.instance.uiGetter;
		if (uiGetter.btFire != fireButton)
		{
			fireButton = uiGetter.btFire;
			if (fireButton != null)
			{
				UIEventListener.Get(fireButton).onPress += onFirePress;
			}
		}
		if (uiGetter.btHandGrenade != handGrenadeButton)
		{
			handGrenadeButton = uiGetter.btHandGrenade;
			if (handGrenadeButton != null)
			{
				UIEventListener.Get(handGrenadeButton).onPress += onItemPress;
			}
		}
		if (uiGetter.btLandmine != landmineButton)
		{
			landmineButton = uiGetter.btLandmine;
			if (landmineButton != null)
			{
				UIEventListener.Get(landmineButton).onPress += onItemPress;
			}
		}
	}

	private void Update()
	{
		if (UIPlaying.instance != null && UIPlaying.instance.uiGetter != null)
		{
			registerButtons();
		}
	}

	/// <summary>
	/// Items picked up in this game (the owner's *Add counts) are used after the saved ones run out;
	/// with none left the item store opens.
	/// </summary>
	private void useItem(ItemType itemType)
	{
		GameStateController owner = MonoInstance<GameStateController>.instance;
		bool isHandGrenade = (itemType == ItemType.HAND_GRENADE);
		int count = isHandGrenade ? GameData.handGrenades + owner.handGrenadesAdd : GameData.landmines + owner.landminesAdd;

		if (count < 1)
		{
			UIItemStoreDialog.instance.showItemDialog(itemType);
			return;
		}

		GameObject itemObject;
		if (isHandGrenade)
		{
			if (GameData.handGrenades >= 1)
			{
				GameData.handGrenades--;
			}
			else
			{
				owner.handGrenadesAdd--;
			}
			UIPlaying.instance.refreshHandGrenadeNum(GameData.handGrenades + owner.handGrenadesAdd);
			itemObject = MonoInstance<FactoryController>.instance.create(ObjectType.HAND_GRENADE, Camera.main.transform.position);
		}
		else
		{
			if (GameData.landmines >= 1)
			{
				GameData.landmines--;
			}
			else
			{
				owner.landminesAdd--;
			}
			UIPlaying.instance.refreshLandmineNum(GameData.landmines + owner.landminesAdd);
			itemObject = MonoInstance<FactoryController>.instance.create(ObjectType.LANDMINE, Camera.main.transform.position);
		}

		if (itemObject != null)
		{
			Explosive explosive = itemObject.GetComponent<Explosive>();
			explosive.throwTo(getViewGroundPos(isHandGrenade ? handGrenadeDistance : landmineDistance));
		}

		MonoInstance<TaskSystem>.instance.onUseItem(itemType);
		if (isHandGrenade)
		{
			MonoInstance<TutorialController>.instance.onSetHandGrenade();
		}
		else
		{
			MonoInstance<TutorialController>.instance.onSetLandmine();
		}
	}
}
