/*
 * Handles input during a live highway run. HUD buttons pause the game, fire, use or buy speed-ups
 * and spend health bags, while holding the left or right button sets the car's steering flags. A
 * double tap inside the controller's tap area also fires. Each unpaused frame it restarts the car
 * after a revive, enables the speed-up button and, outside endless mode, triggers arrival once the
 * taximeter reaches the level distance. While the speed-up purchase dialog is open, its buttons
 * are handled before any HUD button.
 */
using UnityEngine;

public class H_GameStatePlaying : State<H_GameStateController>
{
	private static H_GameStatePlaying instance;

	//双击开火，两次点击间隔不超过0.5秒
	private const float DOUBLE_TAP_TIME = 0.5f;
	/// <summary>
	/// -1 means no first tap is pending. It is reset after a double tap, so a third quick tap
	/// starts a new pair instead of firing again.
	/// </summary>
	private float preTapTime = -1f;
	private bool isShowSpeedUpSure;

	private H_GameStatePlaying()
	{
	}

	public override void enter(H_GameStateController owner)
	{
		preTapTime = -1f;
		isShowSpeedUpSure = false;
	}

	public override void exit(H_GameStateController owner)
	{
		// Clears both steering flags so that a button still held when this state ends does not
		// keep the car turning; the matching button-up may arrive in another state.
		MonoInstance<H_Car>.instance.isLeftBtDown = false;
		MonoInstance<H_Car>.instance.isRightBtDown = false;
	}

	public static H_GameStatePlaying getInstance()
	{
		if (instance == null)
		{
			instance = new H_GameStatePlaying();
		}
		return instance;
	}

	public override bool onBackPress(H_GameStateController owner)
	{
		if (owner.isShowItemStore)
		{
			MonoInstance<UISwitcher>.instance.backToLastUI();
			// The item store can be several screens deep, so the game resumes only once backing
			// out lands on the playing HUD.
			if (MonoInstance<UISwitcher>.instance.getCurrentUI(true) == H_UIPlaying.instance)
			{
				owner.isShowItemStore = false;
				owner.resumeGame();
			}
		}
		else
		{
			if (!owner.hasOver && !owner.isPauseGame)
			{
				owner.stateMachine.changeState(H_GameStatePause.getInstance());
				MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
			}
		}
		return false;
	}

	public override void onButtonClick(H_GameStateController owner, GameObject bt)
	{
		// 氮气购买确认框
		if (isShowSpeedUpSure && UISureDialog.instance.uiGetter != null)
		{
			if (bt == UISureDialog.instance.uiGetter.btOk)
			{
				// OK only starts the purchase: the dialog and the pause stay in place, since
				// nothing here closes them.
				CytarenSdk.Instance.Pay(GameController.payhaoxin[21, 0], GameController.payhaoxin[21, 1], GameController.payhaoxin[21, 2], GameController.payhaoxin[21, 3]);
				return;
			}
			if (bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2)
			{
				isShowSpeedUpSure = false;
				UISureDialog.instance.DestoryShowDialog(owner.UIbuttonClick);
				MonoInstance<UISwitcher>.instance.backToLastUI();
				owner.resumeGame();
				return;
			}
		}

		// Once the run is over, HUD buttons are ignored, but the dialog handling above still runs.
		if (owner.hasOver)
		{
			return;
		}

		H_UIPlayingGetter uiGetter = H_UIPlaying.instance.uiGetter;
		if (uiGetter == null)
		{
			return;
		}

		H_Car car = MonoInstance<H_Car>.instance;

		if (bt == uiGetter.btPause)
		{
			owner.stateMachine.changeState(H_GameStatePause.getInstance());
			MonoInstance<UISwitcher>.instance.changeUI(UIPause.instance);
			CytarenSdk.Instance.PauseGame();
		}
		else if (bt == uiGetter.btFire)
		{
			fire();
		}
		else if (bt == uiGetter.btSpeedUp)
		{
			// There are three cases: use a stored speed-up; otherwise buy one with in-game money
			// and save at once; otherwise pause and open the purchase dialog. For example, with
			// money 300 and price 200, money drops to 100 and a full speed-up is added.
			if (car.currentSpeedUp > 0)
			{
				car.speedUp();
			}
			else if (GameData.money >= owner.getSpeedUpPrice())
			{
				GameData.money -= owner.getSpeedUpPrice();
				owner.buySpeedUpCount++;
				car.addSpeedUpfull();
				GameData.saveAllData();
				MonoInstance<AudioController>.instance.play(AudioType.GET_ITEM);
			}
			else
			{
				owner.pauseGame();
				owner.showSpeedUpPurcaseSure();
				isShowSpeedUpSure = true;
			}
		}
		else if (bt == uiGetter.btHealthAdd)
		{
			// Bags won this session (healthBagsAdd) count too. A bag is spent only while the car
			// is damaged and alive, taken from the saved healthBags first. For example, with
			// healthBags 0 and healthBagsAdd 2, healthBagsAdd becomes 1 and the HUD shows 1.
			if (GameData.healthBags + owner.healthBagsAdd >= 1)
			{
				if (car.hasDamaged() && !car.hasDie)
				{
					if (GameData.healthBags >= 1)
					{
						GameData.healthBags--;
					}
					else
					{
						owner.healthBagsAdd--;
					}
					Umeng.GA.Use(ItemType.HEALTH_BAG.ToString(), 1, GameController.propsingleprice[0]);
					H_UIPlaying.instance.refreshHealthBagNum(GameData.healthBags + owner.healthBagsAdd);
					car.addHealth(GameController.getCurrentCarProperty().H_health);
					MonoInstance<AudioController>.instance.play(AudioType.HEALTH_BAG);
				}
			}
			else
			{
				UIItemStoreDialog.instance.showItemDialog(ItemType.HEALTH_BAG);
			}
		}
	}

	public override void onButtonDown(H_GameStateController owner, GameObject bt)
	{
		H_UIPlayingGetter uiGetter = H_UIPlaying.instance.uiGetter;
		if (uiGetter == null)
		{
			return;
		}

		if (bt == uiGetter.btLeft)
		{
			MonoInstance<H_Car>.instance.isLeftBtDown = true;
		}
		else if (bt == uiGetter.btRight)
		{
			MonoInstance<H_Car>.instance.isRightBtDown = true;
		}
	}

	public override void onButtonUp(H_GameStateController owner, GameObject bt)
	{
		H_UIPlayingGetter uiGetter = H_UIPlaying.instance.uiGetter;
		if (uiGetter == null)
		{
			return;
		}

		if (bt == uiGetter.btLeft)
		{
			MonoInstance<H_Car>.instance.isLeftBtDown = false;
		}
		else if (bt == uiGetter.btRight)
		{
			MonoInstance<H_Car>.instance.isRightBtDown = false;
		}
	}

	public override void onHomePress(H_GameStateController owner)
	{
	}

	public override void onMessage(H_GameStateController owner, Telegram telegram)
	{
	}

	/// <summary>
	/// The gun fires only with a full collector; firing empties it.
	/// </summary>
	private void fire()
	{
		// startShoot already empties the collector through useAmmo; this only stops the HUD flash.
		if (MonoInstance<H_Collector>.instance.isProgressFull)
		{
			MonoInstance<H_Gun>.instance.startShoot();
			H_UIPlaying.instance.stopFlashProgress();
		}
	}

	public override void update(H_GameStateController owner, float deltaTime)
	{
		if (owner.isPauseGame)
		{
			return;
		}

		H_Car car = MonoInstance<H_Car>.instance;

		// 复活后重新发车
		if (!car.enabled && !owner.hasOver && !MonoInstance<UISwitcher>.instance.isUIChanging)
		{
			// The car waits for isUIChanging to clear, so it does not start while the revive
			// screen is still switching away.
			car.startDrive();
		}

		H_UIPlaying.instance.enableSpeedUpButton(car.canSpeedUp());

		// Arrival by distance is checked only outside endless mode, because endless runs have no
		// finish distance.
		if (!owner.isEndless && !owner.hasOver && !car.hasArrived && !car.hasDie)
		{
			if (MonoInstance<H_Taximeter>.instance.distance >= MonoInstance<H_SectionController>.instance.levelData.distance)
			{
				car.onArrive();
			}
		}

		if (!owner.hasOver && isDoubleTap(owner))
		{
			fire();
		}
	}

	private bool isDoubleTap(H_GameStateController owner)
	{
		bool hasTap = false;
		Vector2 tapPos = Vector2.zero;

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				hasTap = true;
				tapPos = touch.position;
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			hasTap = true;
			tapPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}

		// Only a press that begins this frame inside isInDoubleTapRect counts. While any touch
		// exists, only the first touch is checked and the mouse is ignored.
		if (!hasTap || !owner.isInDoubleTapRect(tapPos))
		{
			return false;
		}

		// realtimeSinceStartup ignores Time.timeScale, so the window is real seconds. For example,
		// taps at 10.0 and 10.4 fire, while taps at 10.0 and 10.6 make 10.6 the new first tap.
		if (preTapTime >= 0f && Time.realtimeSinceStartup - preTapTime <= DOUBLE_TAP_TIME)
		{
			preTapTime = -1f;
			return true;
		}

		preTapTime = Time.realtimeSinceStartup;
		return false;
	}
}
