using UnityEngine;

/*
 * Plays the music (one clip at a time, switched only when a different clip is asked for) and the
 * sound effects, each through its own AudioSource. Clips are loaded from Resources/Audio.
 */
public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance;
	public static AudioManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<AudioManager>();
				if (_instance != null)
					DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	private AudioSource bgmSource;
	private AudioSource sfxSource;
	private string currentBgm;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		bgmSource = gameObject.AddComponent<AudioSource>();
		sfxSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBgm(string clip, float DefaultVolume, bool Loop)
	{
		if (clip == currentBgm)
		{
			return;
		}
		currentBgm = clip;
		bgmSource.clip = Resources.Load<AudioClip>("Audio/" + clip);
		bgmSource.volume = DefaultVolume;
		bgmSource.loop = Loop;
		bgmSource.Play();
	}

	public void PlaySfx(string clip, bool loop)
	{
		sfxSource.clip = Resources.Load<AudioClip>("Audio/" + clip);
		sfxSource.loop = loop;
		sfxSource.Play();
	}
}
