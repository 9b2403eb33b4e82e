using UnityEngine;

/// <summary>
/// Plays the game's music and sounds, one AudioSource per AudioType. MENU, GUNNER and HIGH_WAY are
/// music: one of them plays at a time, looping. The switches and volumes come from GameData's
/// settings.
/// </summary>
public class AudioController : MonoInstance<AudioController>
{
	/// <summary>
	/// Indexed by (int)AudioType.
	/// </summary>
	public AudioClip[] audioClips;

	private static readonly int AUDIO_AMOUNTS = System.Enum.GetValues(typeof(AudioType)).Length;
	private AudioSource[] audioSources;
	private AudioType currentMusic = AudioType.MENU;
	private bool hasMusic = false;

	/// <summary>
	/// The wheel's sound; RotateTable bends its pitch as the wheel slows down.
	/// </summary>
	public AudioSource audioRotateTable
	{
		get
		{
			return getSource(AudioType.ROTATE_TABLE);
		}
	}

	private void createSources()
	{
		audioSources = new AudioSource[AUDIO_AMOUNTS];
		for (int i = 0; i < AUDIO_AMOUNTS; i++)
		{
			audioSources[i] = gameObject.AddComponent<AudioSource>();
			audioSources[i].loop = isLoop((AudioType)i);
		}
	}

	/// <summary>
	/// Sources are made on first use, and each takes its clip from audioClips when first needed.
	/// </summary>
	private AudioSource getSource(AudioType type)
	{
		if (audioSources == null)
		{
			createSources();
		}
		AudioSource source = audioSources[(int)type];
		if (source.clip == null && audioClips != null && (int)type < audioClips.Length)
		{
			source.clip = audioClips[(int)type];
		}
		return source;
	}

	private static bool isMusic(AudioType type)
	{
		return type == AudioType.MENU || type == AudioType.GUNNER || type == AudioType.HIGH_WAY;
	}

	/// <summary>
	/// Music, and the sounds that last until they are stopped.
	/// </summary>
	private static bool isLoop(AudioType type)
	{
		return isMusic(type) || type == AudioType.CAR_ENGINE || type == AudioType.LASER
			|| type == AudioType.NUM_UP || type == AudioType.ROTATE_TABLE;
	}

	/// <summary>
	/// Music is remembered even while it is off, so turnOnMusic starts the scene's track. A looping
	/// sound already playing goes on; any other sound starts over.
	/// </summary>
	public void play(AudioType type)
	{
		AudioSource source = getSource(type);
		if (isMusic(type))
		{
			currentMusic = type;
			hasMusic = true;
			if (!GameData.isMusicOn)
			{
				return;
			}
			for (int i = 0; i < AUDIO_AMOUNTS; i++)
			{
				if (isMusic((AudioType)i) && i != (int)type)
				{
					getSource((AudioType)i).Stop();
				}
			}
			source.volume = GameData.getNormalizeMusicVolum();
			if (!source.isPlaying)
			{
				source.Play();
			}
		}
		else
		{
			if (!GameData.isSoundOn)
			{
				return;
			}
			source.volume = GameData.getNormalizeSoundVolum();
			if (source.loop && source.isPlaying)
			{
				return;
			}
			source.Play();
		}
	}

	public void stop(AudioType type)
	{
		getSource(type).Stop();
	}

	public void turnOnMusic()
	{
		if (hasMusic)
		{
			play(currentMusic);
		}
	}

	public void turnOffMusic()
	{
		for (int i = 0; i < AUDIO_AMOUNTS; i++)
		{
			if (isMusic((AudioType)i))
			{
				getSource((AudioType)i).Stop();
			}
		}
	}

	public void turnOnSound()
	{
		updateSoundVolume(GameData.getNormalizeSoundVolum());
	}

	public void turnOffSound()
	{
		for (int i = 0; i < AUDIO_AMOUNTS; i++)
		{
			if (!isMusic((AudioType)i))
			{
				getSource((AudioType)i).Stop();
			}
		}
	}

	/// <summary>
	/// volume is 0..1, as the settings slider gives it.
	/// </summary>
	public void updateMusicVolume(float volume)
	{
		for (int i = 0; i < AUDIO_AMOUNTS; i++)
		{
			if (isMusic((AudioType)i))
			{
				getSource((AudioType)i).volume = volume;
			}
		}
	}

	public void updateSoundVolume(float volume)
	{
		for (int i = 0; i < AUDIO_AMOUNTS; i++)
		{
			if (!isMusic((AudioType)i))
			{
				getSource((AudioType)i).volume = volume;
			}
		}
	}
}
