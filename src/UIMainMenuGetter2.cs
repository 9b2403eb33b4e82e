/*
 * Holds inspector references to the main menu's buttons, labels and bottom tween, which
 * UIMainMenu2 reads through its uiGetter.
 */
using UnityEngine;

public class UIMainMenuGetter2 : MonoBehaviour {
	#region method
    public GameObject btStoryMode;
  public GameObject btEndlessMode;
  public  GameObject btSetting;
  public  GameObject btgrenade;
  public  GameObject btlandmine;
   public GameObject btstoredown;
   public GameObject btTimeLimitedOffer;
  public GameObject ojEndlessHint;
  public UILabel txtTimeRemain;
  public TweenPosition botmAnim;

  public GameObject btRanking;
  public GameObject OjRename;
  public GameObject btnStore;
  public UILabel label_coin;
  public UILabel label_grenade;
  public UILabel  label_landmine;

  public GameObject btcrazybag;
  public GameObject btgoldbag;
  public GameObject btmoregame;

  void OnEnable()
  {
      // Each enable snaps the bottom panel to y = -80. Only a stopped tween is re-enabled and
      // rewound to its start; a running tween is left as it is.
      Vector3 targetPos = botmAnim.transform.localPosition;
      targetPos.y = -80;
      botmAnim.transform.localPosition = targetPos;
      if (!botmAnim.enabled)
      {
          botmAnim.enabled = true;
          botmAnim.ResetToBeginning();
      }
  }


	#endregion
}
