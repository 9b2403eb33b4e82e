// Stand-in for the NGUI widget library: UIProgressBar, UISlider and UIScrollBar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public static UIProgressBar current;

	public Transform thumb;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	int mFullWidth = -1;
	int mFullHeight = -1;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before == this.value) return;
			ForceUpdate();
			if (current == null && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			if (thumb != null)
			{
				UIWidget w = thumb.GetComponent<UIWidget>();
				if (w != null) w.alpha = value;
			}
		}
	}

	protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

	protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

	protected virtual void Start () { ForceUpdate(); }

	public virtual void ForceUpdate ()
	{
		if (mFG == null) return;
		float val = value;
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			sprite.fillAmount = val;
		}
		else
		{
			if (mFullWidth < 0) { mFullWidth = mFG.width; mFullHeight = mFG.height; }
			if (isHorizontal) mFG.width = Mathf.RoundToInt(mFullWidth * val);
			else mFG.height = Mathf.RoundToInt(mFullHeight * val);
		}
		if (thumb != null && mBG != null)
		{
			float f = isInverted ? 1f - val : val;
			Vector3 pos = thumb.localPosition;
			if (isHorizontal) pos.x = mBG.cachedTransform.localPosition.x + (f - 0.5f) * mBG.width;
			else pos.y = mBG.cachedTransform.localPosition.y + (f - 0.5f) * mBG.height;
			thumb.localPosition = pos;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
