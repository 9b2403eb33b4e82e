/*
 * Handlers for the settings sliders. Each reads the bar that raised the event, stores its 0–1
 * value scaled and rounded into GameData, and for audio also passes the raw fraction to the
 * AudioController.
 */
using UnityEngine;

//设置界面的Slider控制脚本
public class SliderMS : MonoBehaviour {
    void Start()
    {

    }
	
	void Update()
    {

	}

    //滑动调节背景音乐
    public void SliderMusic()
    {
        // This check makes the handler do nothing when no current bar is set.
        if (UIProgressBar.current != null)
        {
            // The stored volume is value × MAX_VOLUM rounded to the nearest integer, while the
            // audio controller gets the unscaled value.
            GameData.musicVolum = System.Convert.ToInt32(Mathf.RoundToInt(UIProgressBar.current.value * GameData.MAX_VOLUM));
            MonoInstance<AudioController>.instance.updateMusicVolume(UIProgressBar.current.value);
        }
    }

    //滑动调节音效
    public void SliderSound()
    {
        if (UIProgressBar.current != null)
        {
            GameData.soundVolum = System.Convert.ToInt32(Mathf.RoundToInt(UIProgressBar.current.value * GameData.MAX_VOLUM));
            MonoInstance<AudioController>.instance.updateSoundVolume(UIProgressBar.current.value);
        }
    }

    //设置灵敏度
    public void SliderSensitivity()
    {
        if (UIProgressBar.current != null)
        { 
            GameData.gunnerSensitivity = Mathf.RoundToInt(UIProgressBar.current.value * GameData.MAX_SENSITIVITY);
        }
    }
}
