/*
 * Routes all game audio to SoundBank components. Awake initializes every bank in the inspector
 * array and indexes it by its ClipType, and the other methods look banks up by that type. The
 * music and sound flags start true and are replaced by the values from PlayerVals in init.
 * setMusic and setSound write back through the same PlayerVals, so init must run before either
 * setter. The enum-based play methods cast their enum to an int clip index within the matching
 * bank.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundEngine : MonoBehaviour 
{
	public SoundBank [] soundBanks;

	protected Dictionary<ClipType, SoundBank> soundBanksDict;

	protected static SoundEngine instance;

	protected PlayerVals pstats;

	protected bool playingSound = true;
	protected bool playingMusic = true;

	public SoundEngine()
	{
	}

	void Awake()
	{
		instance = this;

		soundBanksDict = new Dictionary<ClipType, SoundBank>();

		for(int i=0; i<soundBanks.Length; i++)
		{
			soundBanks[i].init();
			// Dictionary.Add throws if two banks share a ClipType, and a type with no bank makes
			// later lookups throw KeyNotFoundException.
			soundBanksDict.Add(soundBanks[i].type, soundBanks[i]);
		}
	}

	public void init(PlayerVals stats)
	{
		pstats = stats;
		playingSound = stats.getSound();
		playingMusic = stats.getMusic();
	}

	public bool isPlayingMusic()
	{
		return playingMusic;
	}

	public bool hasMusicPlaying()
	{
		return soundBanksDict[ClipType.MUSIC].isPlaying();
	}

	public bool isPlayingSound()
	{
		return playingSound;
	}

	public void setMusic(bool flag)
	{
		Debug.Log("Setting music : "+flag);
		playingMusic = flag;
		// Switching music off stops the music bank, and switching it on plays the DEFAULT track;
		// either way the new flag is saved to PlayerVals.
		if(!playingMusic)
		{
			stopMusic();
		}
		else
		{

			Debug.Log("PLAY MUS "+Time.time);
			playMusic(MusicType.DEFAULT);
		}

		pstats.setMusic(playingMusic);
	}

	public bool getMusic()
	{
		return playingMusic;
	}

	public bool getSound()
	{
		return playingSound;
	}

	public void setSound(bool flag)
	{
		playingSound = flag;
		pstats.setSound(playingSound);
	
	}

	public static SoundEngine getInstance()
	{
		return instance;
	}

	public void playMusic(MusicType type)
	{
		if(playingMusic)
		{
			// Resetting pitch to 1 keeps any earlier setPitch on this bank from carrying into the
			// new track.
			soundBanksDict[ClipType.MUSIC].setPitch(1);
			soundBanksDict[ClipType.MUSIC].play((int)type);
		}
	}

	public bool isMusicStopped()
	{
		return !soundBanksDict[ClipType.MUSIC].audSource.isPlaying;
	}

	public void stopMusic()
	{
		Debug.Log("STOP MUS "+Time.time);
		soundBanksDict[ClipType.MUSIC].stop();
	}

	public SoundBank getBank(ClipType type)
	{
		return soundBanksDict[type];
	}

	public bool shouldPlaySound()
	{
		return playingSound;
	}

	public void switchMusic()
	{
		setMusic(!playingMusic);
	}

	public void pauseMusic()
	{
		Debug.Log("PAUSE MUS "+Time.time);
		soundBanksDict[ClipType.MUSIC].pause();
	}

	public void resumeMusic()
	{
		if(playingMusic)
		{
			soundBanksDict[ClipType.MUSIC].resume();
		}
	}

	/// <summary>
	/// An index of -1 plays the bank's next clip in its fixed or shuffled order; any other value
	/// plays that clip of the inspector array directly.
	/// </summary>
	public void playClip(ClipType type, int ind=-1)
	{
		if(playingSound)
		{
			if(ind == -1)
			{
				soundBanksDict[type].play();
			}
			else
			{
				soundBanksDict[type].play(ind);
			}
		}
	}

	public void playUIClip(UIClipType clip)
	{
		if(playingSound)
		{
			playClip(ClipType.UI_EFFECT,(int)clip);
		}
	}

	public void playPlayerEffect(PlayerEffect ef)
	{
		playClip(ClipType.PLAYER,(int)ef);
	}

	public void playAddonsEffect(AddonsEffect ef)
	{
		playClip(ClipType.ADDONS,(int)ef);
	}

	public void playSpecialEffect(SpecialEffect ef)
	{
		playClip(ClipType.SPECIAL,(int)ef);
	}

	public void playEffectClip(GameplayEffect gf)
	{
		playClip(ClipType.GAMEPLAY_EFFECT, (int)gf);
	}

	public void stopClip(ClipType type)
	{
		soundBanksDict[type].stop();
	}
}
