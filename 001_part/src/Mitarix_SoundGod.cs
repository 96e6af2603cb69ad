/*
 * Pools audio sources for short sounds: a request takes an idle source, moves it to the caller's
 * transform and plays the clip, and a follow request also keeps the source on that transform in
 * LateUpdate while it plays.
 */
using UnityEngine;

public class Mitarix_SoundGod : MonoBehaviour {

	public AudioSource[] allSources;

	public static Mitarix_SoundGod instance;

	private Transform[] followed;

	public virtual void Awake()
	{
		instance = this;
		// One slot per source, so followed[x] always goes with allSources[x].
		followed = new Transform[allSources.Length];
	}

	// Plays on the first source that is not playing; with none free the sound is skipped.
	public virtual void Request(Transform t, AudioClip c, float pitch, float volume)
	{
		Play(t, c, pitch, volume, false);
	}

	public virtual void RequestFollow(Transform t, AudioClip c, float pitch, float volume)
	{
		Play(t, c, pitch, volume, true);
	}

	public virtual void Play(Transform t, AudioClip c, float pitch, float volume, bool follow)
	{
		for(int x = 0; x < allSources.Length; x++)
		{
			if(!allSources[x].isPlaying)
			{
				allSources[x].transform.position = t.position;
				allSources[x].clip = c;
				allSources[x].pitch = pitch;
				allSources[x].volume = volume * PlayerPrefs.GetFloat("sfxvolume");
				allSources[x].Play();
				// A plain request clears the slot, so a transform left from an earlier follow
				// can't drag the new sound along.
				followed[x] = follow ? t : null;
				return;
			}
		}
	}

	public virtual void LateUpdate()
	{
		for(int x = 0; x < allSources.Length; x++)
		{
			if(followed[x] != null && allSources[x].isPlaying) allSources[x].transform.position = followed[x].position;
		}
	}
}
