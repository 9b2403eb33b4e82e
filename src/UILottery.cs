/*
 * Runs a prize-wheel screen that sells spins, lets the player turn a table and awards the prize
 * the table stops on. RotateTable reports the start and end of a spin through onTableRotateStart
 * and onTableRotateEnd. The start uses up one spin. The end turns the stop angle into resultIndex,
 * grants that prize to GameData at once and highlights its slot. onButtonClick handles buying
 * spins, the claim step and the no-money dialog. Update fades the table materials between full and
 * dim brightness. resultIndex, state and the remaining spin count in GameData are shared by all of
 * these steps, and -1 means no slot is highlighted.
 */
using UnityEngine;

public class UILottery : UIBase
{
    /// <summary>
    /// Screen phases: no spins left so one must be bought, ready to spin, spinning, and showing a
    /// prize that waits for the claim button.
    /// </summary>
    private enum State
    {
        NEED_ONCE,
        CAN_ROTATED,
        ROTATING,
        NEED_CLAIM
    }

    /// <summary>
    /// Brightness animation that Update runs on the table materials: none running, fading up to 1,
    /// or fading down to minDarkFactor.
    /// </summary>
    private enum RotateTableViewState
    {
        NORMAL,
        LIGHTING,
        DARKING
    }

    public UILotteryGetter uiGetter;
    public int money;

    /// <summary>
    /// Prize type for each wheel slot. Index i here matches bonusNumList[i], bonusAngleRangeList[i]
    /// and the getter's per-slot arrays.
    /// </summary>
    public static BonusType[] bonusList = new BonusType[]
	{
		BonusType.HAND_GRENADE,
		BonusType.HEALTH_BAG,
		BonusType.MONEY,
		BonusType.LAND_MINE,
		BonusType.MONEY
	};

    /// <summary>
    /// Amount granted for each slot, by the same index as bonusList. Indices 2 and 4 are the MONEY
    /// slots, worth 8000 and 3000.
    /// </summary>
    public static int[] bonusNumList = new int[]
	{
	    1, 1, 8000, 1, 3000
    };

    private float currentDarkFacotor;
    public static UILottery instance;
    private bool isLerpCurrentResultRotateTableLight;
    private float resultAngle;
    /// <summary>
    /// Angle range (x to y, in degrees) of each slot after the stop angle is flipped in
    /// onTableRotateEnd. Slot 0 wraps past 0 (328.5 to 40.5), so it is never tested and serves as
    /// the default.
    /// </summary>
    private UnityEngine.Vector2[] bonusAngleRangeList = new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(360-31.5f, 40.5f),
		new UnityEngine.Vector2(40.5f, 112.5f),
		new UnityEngine.Vector2(112.5f, 148.5f),
		new UnityEngine.Vector2(148.5f, 220.5f),
		new UnityEngine.Vector2(220.5f, 360-31.5f)
	};
    /// <summary>
    /// Brightness change per second. At 2, a fade between 1 and 0.2 takes 0.4 seconds.
    /// </summary>
    private float darkSpeed = 2f;
    private float minDarkFactor = 0.2f;
    private float parentScaleX;

    private int resultIndex = -1;

    private UILottery.State state = UILottery.State.NEED_ONCE;
    private UILottery.RotateTableViewState tableViewState;
    private float timeFlag;

    /// <summary>
    /// Adds bought spins to the persisted count and updates the label.
    /// </summary>
    private void addLottery(int count)
    {
        GameData.remainRotateTableCount += count;
        this.refreshTxtRemainCount(GameData.remainRotateTableCount);
    }
    protected void Awake()
    {
        // A second copy logs a warning and leaves the first one registered.
        if(instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Grants the prize of the current slot and saves. It runs when the spin ends, not on the claim
    /// button, and does nothing while resultIndex is -1.
    /// </summary>
    private void claimBonus()
    {
        
        if (resultIndex >= 0)
        {
            BonusType type = UILottery.bonusList[resultIndex];
            int amount = UILottery.bonusNumList[resultIndex];
            switch (type)
            {
                case BonusType.MONEY:
                    GameData.money += amount;
                    break;
                case BonusType.HEALTH_BAG:
                    GameData.healthBags += amount;
                    break;
                case BonusType.HAND_GRENADE:
                    GameData.handGrenades += amount;
                    break;
                case BonusType.LAND_MINE:
                    GameData.landmines += amount;
                    break;
            }
            GameData.saveAllData();
        }
    }
    public override void enableUpdate()
    {
        base.enableUpdate();
        money = GameData.money;
        this.refreshMoney(money);
    }
    public void freeRotate()
    {
        
    }
    /// <summary>
    /// lerpRotateTableLight sets every channel to t, so the red channel equals the current
    /// brightness. Fades can therefore start from wherever the last one stopped.
    /// </summary>
    private float getCurrentDarkFacotor()
    {
        return uiGetter.otherRenders[0].sharedMaterial.color.r;
    }

    public override void hideImp()
    {
        base.hideImp();
        // Physics gravity gets an extra -4 on Z while this screen is shown (see showImp). It is
        // reset here to the plain -9.81 on Y.
        if (UIMainMenu.instance != null && UIHead.instance != null && UIMainMenu.instance.uiGetter.gameObject.active)
        {
            UIHead.instance.hideImp();
        }
		UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -9.81f, 0);
    }
    /// <summary>
    /// Gives the winning plane the separate clone material at full white. lerpRotateTableLight
    /// skips resultIndex, so the other slots dim while this one stays bright.
    /// </summary>
    private void highlightCurrentResultView()
    {
        if (resultIndex >= 0)
        {
            uiGetter.rotateTablePlaneList[resultIndex].sharedMaterial = uiGetter.matRotateTablePlaneClone;
			uiGetter.matRotateTablePlaneClone.color = UnityEngine.Color.white;
			uiGetter.itemIconRenders[resultIndex].sharedMaterial.color = UnityEngine.Color.white;
        }
    }

    protected override void internalCreateUI()
    {
        GameObject ui = creator.createUI(base.transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UILotteryGetter>();
        }
        ui.transform.localScale = Vector3.one;
        ui.transform.localPosition = Vector3.zero;

		// Divides the table's X scale by the parent's X scale, which cancels the parent's
		// horizontal stretch. A parent X of 2 turns a table X of 1 into 0.5.
		Vector3 localScale = uiGetter.rotateTable.gameObject.transform.localScale;
		float ratio = transform.parent.localScale.x;
		localScale.x = localScale.x / ratio;
		uiGetter.rotateTable.gameObject.transform.localScale = localScale;
    }

    protected override UnityEngine.MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    /// <summary>
    /// Sets only the winning plane and icon to brightness t. Update uses it to fade the winner out
    /// after a claim.
    /// </summary>
    private void lerpCurrentResultTableLight(float t)
    {
        if (resultIndex >= 0)
        {
            UnityEngine.Color color = UnityEngine.Color.white * t;
            uiGetter.rotateTablePlaneList[resultIndex].sharedMaterial.color = color;
            uiGetter.itemIconRenders[resultIndex].sharedMaterial.color = color;
        }
    }

    private void lerpRotateTableLight(float t)
    {
        // White times t scales every channel, alpha included, so t = 0.2 gives (0.2, 0.2, 0.2,
        // 0.2).
        UnityEngine.Color color = UnityEngine.Color.white * t;
        UnityEngine.Color color2 = new UnityEngine.Color(1, 1, 1, t);
        for (int i = 0; i < uiGetter.otherRenders.Length; i++)
        {
            uiGetter.otherRenders[i].sharedMaterial.color = color;
        }
        for (int i = 0; i < uiGetter.rotateTablePlaneList.Length; i++)
        {
            if (resultIndex != i)
            {
                uiGetter.rotateTablePlaneList[i].sharedMaterial.color = color;
            }
        }
        for (int i = 0; i < uiGetter.itemIconRenders.Length; i++)
        {
            if (resultIndex != i)
            {
                uiGetter.itemIconRenders[i].sharedMaterial.color = color;
            }
        }
    }

    /// <summary>
    /// Receives this screen's button clicks and, because it is passed as the callback to
    /// showSureDialog1, the no-money dialog's buttons too.
    /// </summary>
    public void onButtonClick(UnityEngine.GameObject bt)
    {
        if (bt == uiGetter.btBack)
        {
            UISwitcher.instance.backToLastUI();
        }
        else if (bt == uiGetter.btStore)
        {
            UIStore.instance.isDialog = false;
            UIStore.instance.refreshMoney(GameData.money);
			UISwitcher.instance.changeUI(UIStore.instance);
        }
        else if (bt == uiGetter.btOnceMore)
        {
            // A spin costs lotteryOnceMorePrice coins, the value shown on the price label. Without enough
            // coins a dialog opens whose OK button leads to the store through the btOk branch
            // below.
            if (GameData.money < GameController.lotteryOnceMorePrice)
            {
                UISureDialog.instance.isAddToUIStack = false;
                UISureDialog.instance.showSureDialog1(GameTextDes.Instance.text_title_nocash, onButtonClick, true, false, false);
                return;
            }
            // The bought spin goes into the count first, then the price is taken from the coins.
            addLottery(1);
            GameData.money -= GameController.lotteryOnceMorePrice;
            money = GameData.money;
            this.refreshMoney(money);
            uiGetter.btOnceMore.GetComponent<UIButton>().isEnabled = false;
            // The old highlight must be undone while resultIndex still names it, so the reset
            // comes before the -1.
            resetCurrentResultView();
            resultIndex = -1;
            this.setRotateTableState(true, true);
            uiGetter.imgWhat.gameObject.active = true;
            state = UILottery.State.CAN_ROTATED;
            uiGetter.txtTip.enabled = false;
        }
        else if (bt == uiGetter.btClaim)
        {
            // The prize was already granted when the spin ended, so this step hides the result and
            // shows the updated coins.
            uiGetter.ojReultHolderAll.SetActiveRecursively(false);
            uiGetter.btClaim.GetComponent<UIButton>().isEnabled = false;
            MonoInstance<AudioController>.instance.play(AudioType.CLAIM_BONUS);
            this.refreshMoney(GameData.money);
            // With spins left the table lights up again right away. With none left, the winner
            // fades out over 0.5 seconds in Update, which then clears resultIndex.
            if (GameData.remainRotateTableCount > 0)
            {
                state = UILottery.State.CAN_ROTATED;
                uiGetter.imgWhat.gameObject.active = true;
                resetCurrentResultView();
                resultIndex = -1;
                UnityEngine.Debug.Log("ropso===="+uiGetter.rotateTable.gameObject.transform.localPosition);
                this.setRotateTableState(true, true);
                UnityEngine.Debug.Log("ropsolater====" + uiGetter.rotateTable.gameObject.transform.localPosition);
                uiGetter.txtTip.enabled = false;
            }
            else
            {
                state = UILottery.State.NEED_ONCE;
                isLerpCurrentResultRotateTableLight = true;
                timeFlag = 0;
                uiGetter.btOnceMore.GetComponent<UIButton>().isEnabled = true;
                MonoInstance<TutorialController>.instance.onLotteryNeedOnce();
            }  
        }
        else if (bt == UISureDialog.instance.uiGetter.btOk)
        {
            UIStore.instance.isDialog = true;
            UIStore.instance.refreshMoney(GameData.money);
			UISwitcher.instance.changeUI(UIStore.instance);
        }
        else if (bt == UISureDialog.instance.uiGetter.btCancel || bt == UISureDialog.instance.uiGetter.btCancel2)
        {
            UISwitcher.instance.backToLastUI();
        }
    }
    protected void OnDestroy()
    {
        instance = null;
    }
    protected override void onInternalUIInit()
    {
        base.onInternalUIInit();
        // Wires the table's spin events to this screen; nothing reacts to spins before this runs.
        uiGetter.rotateTable.rotateEndEvent = onTableRotateEnd;
        uiGetter.rotateTable.rotateStartEvent = onTableRotateStart;
        uiGetter.txtOnceMorePrice.text = GameController.lotteryOnceMorePrice.ToString();
    }

    private void onTableRotateEnd(float angle)
    {
        // Undoes the input lock set in onTableRotateStart.
        MonoInstance<UISwitcher>.instance.isUIChanging = false;
        resultAngle = angle;
        UIWidgets.isAllIgnoreInput = false;
        // One turn is added to negative angles, and the clamp catches values still outside 0 to
        // 360. The result is then flipped to 360 minus the angle. For example, -100 becomes 260
        // and then 100, which falls inside (40.5, 112.5) and gives slot 1, HEALTH_BAG.
        if (angle < 0)
        {
            angle += 360;
        }
        angle = Mathf.Clamp(angle, 0, 360);
        angle = 360 - angle;
        resultIndex = 0;
        if (GameController.isLog) Debug.Log(angle);
        // The comparisons are strict, so an angle exactly on a boundary such as 40.5 matches no
        // range and stays at slot 0.
        for (int i = 1; i < bonusAngleRangeList.Length; i++)
        {
            if (angle > bonusAngleRangeList[i].x && angle < bonusAngleRangeList[i].y)
            {
                resultIndex = i;
                break;
            }
        }
        state = UILottery.State.NEED_CLAIM;
        setCurrentResultContent();
        uiGetter.btClaim.GetComponent<UIButton>().isEnabled = true;
        highlightCurrentResultView();
        this.setRotateTableState(false, true);
        this.showCurrentResult(true);
        uiGetter.imgWhat.gameObject.active = false;
        MonoInstance<AudioController>.instance.stop(AudioType.ROTATE_TABLE);
        uiGetter.txtTip.enabled = true;
        claimBonus();
        MonoInstance<TutorialController>.instance.onLotteryNeedClaim();
    }

    private void onTableRotateStart(float angle)
    {
        // While the table spins, UI switching is marked busy and all widget input is ignored.
        MonoInstance<UISwitcher>.instance.isUIChanging = true;
        UIWidgets.isAllIgnoreInput = true;
        state = UILottery.State.ROTATING;
        MonoInstance<AudioController>.instance.play(AudioType.ROTATE_TABLE);
        useLottery();
        MonoInstance<TutorialController>.instance.onLotteryStartRotate();
    }

    public void refreshMoney(int _money)
    {
        money = _money;
        if (uiGetter != null && uiGetter.txtMoney != null)
        {
            uiGetter.txtMoney.text = money.ToString();
        }
    }

    private void refreshTxtRemainCount(int count)
    {
        uiGetter.txtRemainCount.text = GameTextDes.Instance.text_remainTimes + " " + count;
    }

    /// <summary>
    /// Undoes highlightCurrentResultView by copying the next plane's shared material onto the
    /// winner. With five planes, index 4 copies from index 0.
    /// </summary>
    private void resetCurrentResultView()
    {
        if (resultIndex >= 0)
        {
            int index = (resultIndex + 1) % uiGetter.rotateTablePlaneList.Length;
            uiGetter.rotateTablePlaneList[resultIndex].sharedMaterial = uiGetter.rotateTablePlaneList[index].sharedMaterial;
        }
    }

    private void setCurrentResultContent()
    {
        if (resultIndex >= 0)
        {
            // MONEY slots show the plain amount, such as "8000". Item slots show a count, such as
            // "x1".
            if (resultIndex == 2 || resultIndex == 4)
            {
                uiGetter.txtResultNums[resultIndex].text = bonusNumList[resultIndex].ToString();
            }
            else
            {
                uiGetter.txtResultNums[resultIndex].text = "x" + bonusNumList[resultIndex];
            }
            
        }
    }
	
	public void setRotateble(bool isEnable)
	{
		uiGetter.rotateTable.setEnabled(isEnable);
	}

    /// <summary>
    /// With isLerp, Update fades from the current brightness toward 1 or minDarkFactor. Without it,
    /// the final brightness is applied at once. Either way, the table's enabled flag is set
    /// immediately.
    /// </summary>
    private void setRotateTableState(bool isEnable, bool isLerp)
    {
        uiGetter.rotateTable.setEnabled(isEnable);
        if (isLerp)
        {
            if (!isEnable)
            {
                tableViewState = UILottery.RotateTableViewState.DARKING;
                currentDarkFacotor = getCurrentDarkFacotor();
            }
            else
            {
                tableViewState = UILottery.RotateTableViewState.LIGHTING;
                currentDarkFacotor = getCurrentDarkFacotor();
            }
        }
        else
        {
            tableViewState = RotateTableViewState.NORMAL;
            if (!isEnable)
            {
                lerpRotateTableLight(minDarkFactor);
            }
            else
            {
                lerpRotateTableLight(1);
            }
        }
    }
    public override void show()
    {
        base.show();
        money = GameData.money;
        this.refreshMoney(money);
        for (int i = 0; i < UILottery.bonusNumList.Length; i++)
        {
            uiGetter.txtBonusNum[i].text = "x" + UILottery.bonusNumList[i];
        }
        // The phase is rebuilt from the saved spin count each time the screen opens.
        if (GameData.remainRotateTableCount > 0)
        {
            state = UILottery.State.CAN_ROTATED;
        }
        else
        {
            state = UILottery.State.NEED_ONCE;
        }
        this.refreshTxtRemainCount(GameData.remainRotateTableCount);
        switch (state)
        {
            case UILottery.State.NEED_ONCE:
                // Clears any leftover highlight and dims the table at once, with no fade.
                resetCurrentResultView();
                resultIndex = -1;
                isLerpCurrentResultRotateTableLight = false;
                this.setRotateTableState(false, false);
                uiGetter.imgWhat.gameObject.active = false;
                uiGetter.ojReultHolderAll.SetActiveRecursively(false);
                uiGetter.btClaim.GetComponent<UIButton>().isEnabled = false;
                uiGetter.txtTip.enabled = true;
                MonoInstance<TutorialController>.instance.onLotteryNeedOnce();
                break;
            case UILottery.State.CAN_ROTATED:
                this.setRotateTableState(true, false);
                uiGetter.ojReultHolderAll.SetActiveRecursively(false);
                uiGetter.btOnceMore.GetComponent<UIButton>().isEnabled = false;
                uiGetter.btClaim.GetComponent<UIButton>().isEnabled = false;
                uiGetter.txtTip.enabled = false;
                break;
            case UILottery.State.NEED_CLAIM:
                this.setRotateTableState(false, false);
                uiGetter.imgWhat.gameObject.active = false;
                this.showCurrentResult(false);
                setCurrentResultContent();
                uiGetter.btOnceMore.GetComponent<UIButton>().isEnabled = false;
                uiGetter.btClaim.GetComponent<UIButton>().isEnabled = true;
                highlightCurrentResultView();
                uiGetter.rotateTable.setAngle(resultAngle);
                uiGetter.txtTip.enabled = true;
                break;
        }
        MonoInstance<TutorialController>.instance.onLotteryShow();
    }

    /// <summary>
    /// isSmoothShow plays the holder's animation. show passes false, which restores the result
    /// panel without animating it.
    /// </summary>
    private void showCurrentResult(bool isSmoothShow)
    {
        uiGetter.ojReultHolderAll.SetActive(true);
        if (resultIndex >= 0)
        {
            uiGetter.ojResultHolders[resultIndex].SetActiveRecursively(true);
            if (isSmoothShow)
                uiGetter.ojResultHolders[resultIndex].animation.Play();
        }
    }

    public override void showImp()
    {
        base.showImp();
        if (UIHead.instance != null)
        {
            // Draws the shared header 10 depth units above this screen.
            UIHead.instance.setUIDepth(uiDepth + 10);
            UIHead.instance.showImp();
            UIHead.instance.acceptInput();
        }
		UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -9.81f, -4f);
    }
    private void Update()
    {
        // The table is advanced from here, so it only turns while this component updates.
        uiGetter.rotateTable.update();
        
        if (tableViewState == RotateTableViewState.DARKING)
        {
            currentDarkFacotor -= Time.deltaTime * darkSpeed;
            if (currentDarkFacotor < minDarkFactor)
            {
                currentDarkFacotor = minDarkFactor;
                this.lerpRotateTableLight(currentDarkFacotor);
                tableViewState = RotateTableViewState.NORMAL;
            }
            else
            {
                this.lerpRotateTableLight(currentDarkFacotor);
            }
        }
        else if (tableViewState == RotateTableViewState.LIGHTING)
        {
            currentDarkFacotor += Time.deltaTime * darkSpeed;
            if (currentDarkFacotor > 1)
            {
                currentDarkFacotor = 1;
                this.lerpRotateTableLight(currentDarkFacotor);
                tableViewState = RotateTableViewState.NORMAL;
                // When a fade up to full brightness finishes, any winner highlight is removed.
                if (resultIndex >= 0)
                {
                    resetCurrentResultView();
                }
                resultIndex = -1;
            }
            else
            {
                this.lerpRotateTableLight(currentDarkFacotor);
            }
        }

        if (isLerpCurrentResultRotateTableLight)
        {
            timeFlag += Time.deltaTime;
            // Brightness goes from 1 down to minDarkFactor over 0.5 seconds. At timeFlag 0.25 it
            // is 0.6.
            this.lerpCurrentResultTableLight(Mathf.Lerp(1, minDarkFactor, timeFlag * 2));
            if (timeFlag > 0.5f)
            {
                isLerpCurrentResultRotateTableLight = false;
                resetCurrentResultView();
                resultIndex = -1;
            }
        }
    }

    /// <summary>
    /// Runs when a spin starts and consumes one spin from the persisted count.
    /// </summary>
    private void useLottery()
    {
        GameData.remainRotateTableCount--;
        refreshTxtRemainCount(GameData.remainRotateTableCount);
    }
}
