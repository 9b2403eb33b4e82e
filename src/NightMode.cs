/*
 * Keeps one current State and tints the shared materials of sceneRenderers to match it.
 * setNightState applies a state at once and cancels any running blend. The startLerp calls set the
 * target state and the overlay straight away, then leave Update to step the colour from the source
 * tint to the target tint each frame. Because shared materials are written, every renderer using
 * one of those materials takes the tint.
 */
using UnityEngine;

/// <summary>
/// Day, night, and the dark night before the night vision is switched on: tints the scene's
/// materials and shows the night vision overlay at night; the lerps blend between the tints over
/// lerpTime.
/// </summary>
public class NightMode : MonoInstance<NightMode>
{
	public enum State
	{
		DAY,
		NIGHT,
		NIGHT_DARK
	}

	public State state = State.DAY;
	public Renderer[] sceneRenderers;
	public GameObject ojNightVision;
	public Color dayColor = Color.white;
	public Color nightColor = new Color(0.35f, 0.55f, 0.35f, 1);
	public Color nightDarkColor = new Color(0.05f, 0.05f, 0.08f, 1);
	public float lerpTime = 2.0f;
	public bool isLerping = false;

	private Color fromColor;
	private Color toColor;
	private float timeFlag;

	private Color getColor(State _state)
	{
		switch (_state)
		{
		case State.NIGHT:
			return nightColor;
		case State.NIGHT_DARK:
			return nightDarkColor;
		default:
			return dayColor;
		}
	}

	private void setColor(Color color)
	{
		if (sceneRenderers == null)
			return;

		foreach (Renderer r in sceneRenderers)
		{
			if (r != null && r.sharedMaterial != null)
			{
				r.sharedMaterial.color = color;
			}
		}
	}

	public void setNightState(State _state)
	{
		state = _state;
		isLerping = false;
		setColor(getColor(state));
		if (ojNightVision != null)
		{
			// The overlay is on only in NIGHT, so it stays off in NIGHT_DARK.
			ojNightVision.SetActive(state == State.NIGHT);
		}
	}

	private void startLerp(State from, State to)
	{
		// The blend starts from the source state's tint, not from the colour now on screen, so a
		// blend can jump on its first frame.
		fromColor = getColor(from);
		toColor = getColor(to);
		// The state switches at the start of the blend, so code reading it sees the end state
		// while the colour is still moving.
		state = to;
		timeFlag = 0;
		isLerping = true;
		if (ojNightVision != null)
		{
			ojNightVision.SetActive(state == State.NIGHT);
		}
	}

	public void startLerpDay2Night()
	{
		startLerp(State.DAY, State.NIGHT);
	}

	public void startLerpNight2Day()
	{
		startLerp(State.NIGHT, State.DAY);
	}

	public void startLerpNightDark2Night()
	{
		startLerp(State.NIGHT_DARK, State.NIGHT);
	}

	private void Update()
	{
		if (isLerping)
		{
			timeFlag += Time.deltaTime;
			// Color.Lerp clamps its factor, so the last frame writes exactly toColor: timeFlag 2.1
			// over lerpTime 2 gives factor 1.
			setColor(Color.Lerp(fromColor, toColor, timeFlag / lerpTime));
			if (timeFlag >= lerpTime)
			{
				isLerping = false;
			}
		}
	}
}
