/*
 * Chooses which emitter gets the shared EmitterInput: the plain gun, or the great weapon that
 * Start picks from greatWeaponEmitters using GameController.rocketType. switchWeapon changes the
 * Aim mode, swaps the sprites on the gun and rocket buttons and plays a switch sound.
 * switchWeaponImp hides the emitter that was wired before and links the new one to the input in
 * both directions. addAmmo and getGreatWeaponPropertyAmounts always act on the selected great
 * weapon, while reloadAmmo acts on whichever emitter is wired now.
 */
using UnityEngine;

public class WeaponController : MonoInstance<WeaponController> {
	public Emitter gunEmitter;
	public Emitter[] greatWeaponEmitters;
	/// <summary>
	/// Set only in Start, so GameController.rocketType must be a valid index into
	/// greatWeaponEmitters, or the rocket branch and the ammo methods throw.
	/// </summary>
	public int indexGreatWeapon;
	public Texture[] gunTextures;
	public Texture[] rocketTextures;
	
	public EmitterInput emitterInput;
	
	public bool isGunEmitter = true;
	private Rect relativeRect = new Rect(0, 0.1f, 0.2f, 0.1f);
	private Rect realRect;
	void Start () {
		indexGreatWeapon = GameController.rocketType;
		// Turns the fractional rect into pixels; on a 1280x720 screen it becomes (0, 72, 256, 72).
		realRect = new Rect(relativeRect.x * Screen.width, relativeRect.y * Screen.height, relativeRect.width * Screen.width, relativeRect.height * Screen.height);
		// Set here because switchWeapon returns early when the requested mode already matches; the
		// gun is wired directly, with no sound or sprite change.
		isGunEmitter = true;
		switchWeaponImp(gunEmitter);
	}

	public void switchWeapon(bool isGun) {
		// Asking for the mode already in use does nothing, so repeated taps on one button neither
		// rewire nor play the sound.
		if (isGunEmitter != isGun) {
			isGunEmitter = isGun;

			if (isGunEmitter) {
				MonoInstance<Aim>.instance.changeMode(Aim.AimState.GUN);
				switchWeaponImp(gunEmitter);
				UIPlaying.instance.uiGetter.btGun.GetComponent<UIButton>().normalSprite = "147";
				UIPlaying.instance.uiGetter.btGun.GetComponent<UISprite>().spriteName = "147";
				
				UIPlaying.instance.uiGetter.btRocket.GetComponent<UIButton>().normalSprite = "789";
				UIPlaying.instance.uiGetter.btRocket.GetComponent<UISprite>().spriteName = "789";
				
			} else {
				MonoInstance<Aim>.instance.changeMode(Aim.AimState.ROCKET);
				switchWeaponImp(greatWeaponEmitters[indexGreatWeapon]);
				UIPlaying.instance.uiGetter.btGun.GetComponent<UIButton>().normalSprite = "456";
				UIPlaying.instance.uiGetter.btGun.GetComponent<UISprite>().spriteName ="456";
				
				UIPlaying.instance.uiGetter.btRocket.GetComponent<UIButton>().normalSprite = "258";
				UIPlaying.instance.uiGetter.btRocket.GetComponent<UISprite>().spriteName ="258";
			}
			
			MonoInstance<AudioController>.instance.play(AudioType.GUN_ROCKET_SWITCH);
		}
	}
	
	private void switchWeaponImp(Emitter emitter) {
		// On the first call no emitter is wired yet, so there is nothing to hide.
		if (emitterInput.emitter != null) {
			emitterInput.emitter.hide();
		}

		emitterInput.emitter = emitter;
		emitter.emitterInput = emitterInput;
		emitter.show();
	}
	public void addAmmo(int count) {
		// Goes to the great weapon even while the gun is the active emitter.
		greatWeaponEmitters[indexGreatWeapon].onAddAmmo(count);
	}
	
	public int getGreatWeaponPropertyAmounts() {
		return greatWeaponEmitters[indexGreatWeapon].getPropertyAmounts(); 
	}
	
	public void reloadAmmo() {
		emitterInput.emitter.reload();
	}
}
