// Stand-in for the NGUI widget library: buttons (UIButtonColor, UIButton, UIButtonOffset).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	/// <summary>
	/// There is no Hover state or hover colour here; NGUI's UIButtonColor also tints the target
	/// while the pointer is over it.
	/// </summary>
	public enum State { Normal, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected virtual void Awake () { if (!mInitDone) OnInit(); }

	protected virtual void Start () { if (!isEnabled) SetState(State.Disabled, true); }

	protected virtual void OnInit ()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void OnDisable ()
	{
		if (mInitDone && tweenTarget != null)
		{
			SetState(State.Normal, true);
			TweenColor tc = tweenTarget.GetComponent<TweenColor>();
			if (tc != null)
			{
				tc.value = mDefaultColor;
				tc.enabled = false;
			}
		}
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (isEnabled && tweenTarget != null) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState (State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState != state)
		{
			mState = state;
			UpdateColor(instant);
		}
	}

	public void UpdateColor (bool instant)
	{
		if (tweenTarget == null || mWidget == null) return;
		Color c = mDefaultColor;
		if (mState == State.Pressed) c = pressed;
		else if (mState == State.Disabled) c = disabledColor;
		TweenColor tc = TweenColor.Begin(tweenTarget, instant ? 0f : duration, c);
		if (instant && tc != null)
		{
			tc.value = tc.to;
			tc.enabled = false;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	UISprite mSprite;

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
				SetState(value ? State.Normal : State.Disabled, false);
			}
			else enabled = value;
		}
	}

	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			bool showing = mSprite != null && !string.IsNullOrEmpty(mNormalSprite) && mNormalSprite == mSprite.spriteName;
			mNormalSprite = value;
			if (showing || mState == State.Normal) SetSprite(value);
		}
	}

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnDisable ()
	{
		base.OnDisable();
		if (mInitDone) SetSprite(mNormalSprite);
	}

	protected virtual void OnClick ()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}

	public override void SetState (State state, bool instant)
	{
		base.SetState(state, instant);
		// Only the normal sprite is ever set here; NGUI's UIButton also swaps in its hover,
		// pressed and disabled sprites.
		if (state == State.Normal) SetSprite(mNormalSprite);
	}

	protected void SetSprite (string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
	}
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;

	Vector3 mPos;
	bool mStarted = false;

	void Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mPos = tweenTarget.localPosition;
		}
	}

	void OnEnable () { if (mStarted) OnHover(false); }

	void OnDisable ()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenPosition tc = tweenTarget.GetComponent<TweenPosition>();
			if (tc != null)
			{
				tc.value = mPos;
				tc.enabled = false;
			}
		}
	}

	void OnPress (bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed : mPos).method = UITweener.Method.EaseInOut;
	}

	void OnHover (bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		// isOver is ignored here, so hovering only returns the target to its rest position; NGUI's
		// UIButtonOffset shifts it by a hover offset.
		TweenPosition.Begin(tweenTarget.gameObject, duration, mPos).method = UITweener.Method.EaseInOut;
	}
}
