/*
 * Plays clips through one AudioSource, either in the inspector order or in a shuffled copy that is
 * reshuffled each time its last clip has played. init must run before play(), because it builds
 * the play list that play() steps through; play(int) instead picks a clip from the inspector array
 * by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundBank : MonoBehaviour 
{
	public bool randomClips = true;
	public AudioClip [] clips;
	public AudioSource audSource;

	protected List<AudioClip> clipsArr;
	protected int currentClipIndex;

	public ClipType type;
	
	public SoundBank()
	{
	}

	public void init()
	{
		if(!randomClips)
		{
			clipsArr = new List<AudioClip>();
			for(int i=0; i<clips.Length; i++)
			{
				clipsArr.Add(clips[i]);
			}
		}
		else
		{
			reinitRandom();
		}

		currentClipIndex = 0;
	}

	public bool isPlaying()
	{
		return audSource.isPlaying;
	}

	public void setPitch(float f)
	{
		audSource.pitch = f;
	}

	public void play()
	{
		audSource.clip = clipsArr[currentClipIndex];
		audSource.Play();

		currentClipIndex++;
		// Once the index passes the last clip it returns to 0, with a fresh shuffle when
		// randomClips is set; with 3 clips, the third play() calls reinit.
		if(currentClipIndex > clipsArr.Count-1)
		{
			reinit();
		}
	}

	public void play(int index)
	{
		currentClipIndex = index;
		audSource.clip = clips[currentClipIndex];
		audSource.Play();
	}

	protected void reinit()
	{
		if(randomClips)
		{
			reinitRandom();
		}
		currentClipIndex = 0;
	}

	public void stop()
	{
		audSource.Stop();
	}

	public void pause()
	{
		audSource.Pause();
	}

	public void resume()
	{
		audSource.Play();
	}

	/// <summary>
	/// Draws clips one at a time without replacement; Random.value can reach 1.0, so the index is
	/// clamped to the last clip.
	/// </summary>
	protected void reinitRandom()
	{
		List<AudioClip> tempClips = new List<AudioClip>();
		clipsArr = new List<AudioClip>();

		for(int i=0; i<clips.Length; i++)
		{
			tempClips.Add(clips[i]);
		}

		// Each pass moves one randomly chosen clip into clipsArr, so the new list holds every clip
		// exactly once.
		while(tempClips.Count > 0)
		{
			int rand = Mathf.Min((int)(UnityEngine.Random.value*tempClips.Count), tempClips.Count-1);
			AudioClip rClip = tempClips[rand];
			clipsArr.Add(rClip);
			tempClips.RemoveAt(rand);
		}
	}
}
