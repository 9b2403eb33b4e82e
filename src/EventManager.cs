using UnityEngine;

/// <summary>
/// Static event hub. Listeners on objects destroyed with an old scene are dropped when the event is
/// sent, so a reloaded scene only hears its own objects.
/// </summary>
public class EventManager
{
	public delegate void ZombieEvent(Zombie zombie);

	private static ZombieEvent zombieDieEvent;

	public static void registerZombieDieEvent(ZombieEvent onZombieDie)
	{
		zombieDieEvent -= onZombieDie;
		zombieDieEvent += onZombieDie;
	}

	public static void sendZombieDieEvent(Zombie zombie)
	{
		if (zombieDieEvent == null)
			return;

		foreach (System.Delegate listener in zombieDieEvent.GetInvocationList())
		{
			Object target = listener.Target as Object;
			if (listener.Target is Object && target == null)
			{
				zombieDieEvent -= (ZombieEvent)listener;
				continue;
			}
			((ZombieEvent)listener)(zombie);
		}
	}
}
