/*
 * Plays a bonus pop-up, either in place or flying to a target position, and sets the AutoRecycler
 * duration to the animation time. In the flying case, Update moves the object each frame, with one
 * axis linear and the other following curve.
 */
using UnityEngine;

public class UIBonusHint : ObjectBase
{
	public Animation animationHolder;
	public UILabel txtAdd;
	public UISprite imgBonus;
	public Texture[] bonusTextures;
	public BonusType bonusType;
	public bool isMoveToTarget = false;
	public float timeFlag = 0;
	public Vector2 startPos;
	public Vector2 targetPos;
	public AutoRecycler recycler;
	public AnimationCurve curve;
	bool isMoveToUp = false;

	float playAnimTime = 1.0f;
	float playToTargetAnimTime = 1.0f;

	public void playAnim(){
		animationHolder.Stop();
		animationHolder.Play();
		isMoveToTarget = false;
		recycler.duration = playAnimTime;
	}

	public float playAnim(Vector2 _targetPos){
		animationHolder.Stop();
		animationHolder.Play("ui_bonus_add_alpha");

		isMoveToTarget = true;
		timeFlag = 0;
		startPos = transform.position;
		targetPos = _targetPos;
		// Randomized between 0.9 and 1.1 seconds. The same value drives both movement and
		// recycling, and it is returned to the caller.
		playToTargetAnimTime = 1.0f + Random.Range(-0.1f, 0.1f);
		recycler.duration = playToTargetAnimTime;
		animationHolder.transform.localPosition = Vector3.zero;
		// Compares the target's own y and x, not the target against startPos; for example, a
		// target of (2, 5) sets isMoveToUp.
		if(targetPos.y > targetPos.x){
			isMoveToUp = true;
		}else{
			isMoveToUp = false;
		}

		return playToTargetAnimTime;
	}

	public void setAddCount(int count ){
		txtAdd.text = "+" + count;
	}

    public void setAddPercent(int percent)
    {
        txtAdd.text = "+" + percent + "%";
    }

	public void setBonusType(BonusType _bonusType){
		bonusType = _bonusType;
		// Indexes bonusTextures by the enum's numeric value and uses that texture's name as the
		// sprite name.
		imgBonus.transform.GetComponent<UISprite>().spriteName = bonusTextures[(int)bonusType].name;
	}

	public override void show ()
	{
		base.show ();
	}

	void Update(){
		if (isMoveToTarget) {
			timeFlag += Time.deltaTime;	
			float timeRate = timeFlag / playToTargetAnimTime;
			float curveValue = curve.Evaluate(timeRate);

			// When moving up, x follows time linearly and y follows the curve; otherwise the axes
			// swap. Mathf.Lerp clamps its factor, so past the duration the position holds at the
			// end point.
			float posX = Mathf.Lerp(startPos.x, targetPos.x, isMoveToUp? timeRate : curveValue);
			float posY = Mathf.Lerp(startPos.y, targetPos.y, isMoveToUp? curveValue : timeRate);
			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}

}
