/*
 * Plays one random clip at a time from the funny, sad or idle list on SoundsSource, with a
 * cooldown between clips. A request is accepted only when the source is silent and LastSoundPlayed
 * is below 0. Update notices when the clip ends, sets the cooldown to SoundDelay and then counts
 * it down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class mm_special_sounds_player : MonoBehaviour {

    public static mm_special_sounds_player Instance;
    public AudioSource SoundsSource;
    public List<AudioClip> FunnySounds;
    public List<AudioClip> SadSounds;
    public List<AudioClip> IdleSounds;

    /// <summary>
    /// Starts at 0, so no sound is accepted until Update has counted it below 0.
    /// </summary>
    private float LastSoundPlayed;
    private float SoundDelay = 1;
    private bool StartPlay;

    public void PlayRandomFunnySound()
    {
        if (LastSoundPlayed < 0 && !SoundsSource.isPlaying)
        {
            // The integer overload of Range excludes its upper bound, so any index from 0 to Count
            // - 1 can come out.
            int ClipNum = UnityEngine.Random.Range(0, FunnySounds.Count);
            SoundsSource.clip = FunnySounds[ClipNum];

            SoundsSource.Play();
            StartPlay = true;
        }
    }
    public void PlayRandomSadSound()
    {
        if (LastSoundPlayed < 0 && !SoundsSource.isPlaying)
        {
            int ClipNum = UnityEngine.Random.Range(0, SadSounds.Count);
            SoundsSource.clip = SadSounds[ClipNum];

            SoundsSource.Play();
            StartPlay = true;
        }
    }
    public void PlayRandomIdleSound()
    {
        if (LastSoundPlayed < 0 && !SoundsSource.isPlaying)
        {
            int ClipNum = UnityEngine.Random.Range(0, IdleSounds.Count);
            SoundsSource.clip = IdleSounds[ClipNum];

            SoundsSource.Play();
            StartPlay = true;
        }
    }

    void Awake()
    {
        Instance = this;
    }

	// Update is called once per frame
	void Update () {
		if(StartPlay)
        {
            if(!SoundsSource.isPlaying)
            {
                StartPlay = false;
                LastSoundPlayed = SoundDelay;
            }
        }
        else
        {
            if(LastSoundPlayed >= 0)
            {
                LastSoundPlayed -= Time.deltaTime;
            }
        }
	}
}
