/*
 * Keeps one music player alive across scene loads and, until it is marked available, rereads the
 * stored music volume every half second and can follow a hero transform.
 */
using UnityEngine;

public class Mitarix_Music : MonoBehaviour {

	public Transform myHero;

	public bool follow;
	public bool available;

	public AudioSource myAudio;
	public float myPitch;
	public float worldTime;
	public float myVolume;

	public int frameCounter;

	public float sfxVolume;
	public float timerVolume;

	public static Mitarix_Music instance;
	public bool neverDeactivate;

	public GameObject ears;

	public bool menuVersion;
	public void Awake()
	{
		if(instance != null)
		{

			// If either this object or the existing instance is a menu version, the existing one
			// is destroyed and this one takes over; otherwise the newcomer destroys itself.
			if(menuVersion || (!menuVersion && instance.menuVersion))
			{
				Destroy(instance.gameObject);
			}else{
				Destroy(gameObject);
				return;
			}

		}

		DontDestroyOnLoad(gameObject);
		instance = this;

		neverDeactivate = true;

		available = false;
		myAudio = GetComponent(typeof(AudioSource)) as AudioSource;
		worldTime = Time.timeScale;

		// The authored volume is kept as a base, so the stored setting scales it rather than
		// compounding: for example, 0.8 times 0.5 gives 0.4.
		myVolume = myAudio.volume;
		myPitch = 1;


		sfxVolume = PlayerPrefs.GetFloat("musicvolume");
		myAudio.volume = sfxVolume*myVolume;


		timerVolume = Time.time;

	}

	public void Update () {

		if(!available)
		{
		

			if(Time.time - timerVolume > 0.5f)
			{
				timerVolume = Time.time;
				sfxVolume = PlayerPrefs.GetFloat("musicvolume");
				myAudio.volume = myVolume * sfxVolume;
			}

			if(follow)
			{
				transform.position = myHero.position;
			}

			if(!myAudio.isPlaying && !neverDeactivate)
			{
				available = true;
			}
		}
	}
}
