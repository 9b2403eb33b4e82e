using UnityEngine;

/// <summary>
/// The crosshair in the view's centre: the gun's or the great weapon's, hidden while reloading.
/// </summary>
public class Aim : MonoInstance<Aim>
{
	public enum AimState
	{
		GUN,
		ROCKET
	}

	public AimState state = AimState.GUN;
	public GameObject ojGunAim;
	public GameObject ojRocketAim;
	public bool isVisible = true;

	public void changeMode(AimState _state)
	{
		state = _state;
		refresh();
	}

	public void reset()
	{
		state = AimState.GUN;
		isVisible = true;
		refresh();
	}

	public void setVisble(bool _isVisible)
	{
		isVisible = _isVisible;
		refresh();
	}

	private void refresh()
	{
		if (ojGunAim != null)
		{
			ojGunAim.SetActive(isVisible && state == AimState.GUN);
		}
		if (ojRocketAim != null)
		{
			ojRocketAim.SetActive(isVisible && state == AimState.ROCKET);
		}
	}

	private void Start()
	{
		refresh();
	}
}
