using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clSoundManager
 * 
 *	Description:	Plays the sound effects and the music
 *
---------------------------------------------------------------------------------------*/
public class clSoundManager : MonoBehaviour
{
	public enum enSFXType
	{
		DUMPCRY = clGameDefs.cSOUND_RAGDOLL_GROUND
	}

	/// <summary>
	/// Sound effects, indexed by the clGameDefs.cSOUND_* ids.
	/// </summary>
	public AudioClip[] pSounds;
	/// <summary>
	/// Music tracks, found by clip name (clGameDefs.cMUSIC_NAME_*).
	/// </summary>
	public AudioClip[] pMusics;

	private AudioSource pSoundSource;
	private AudioSource pLoopSource;
	private AudioSource pMusicSource;

	private bool pSoundEnabled = true;
	private bool pMusicEnabled = true;

	//############################################################################################################################
	//	Sound
	//############################################################################################################################
	public void mPlaySound(int aID)
	{
		mPlaySound(aID, false);
	}

	/// <summary>
	/// A looped sound plays on its own source until mStopSound; nothing plays while sound is off.
	/// </summary>
	public void mPlaySound(int aID, bool aLoop)
	{
		if (!pSoundEnabled || aID < 0 || aID >= pSounds.Length)
		{
			return;
		}
		if (aLoop)
		{
			pLoopSource.clip = pSounds[aID];
			pLoopSource.loop = true;
			pLoopSource.Play();
		}
		else
		{
			pSoundSource.PlayOneShot(pSounds[aID]);
		}
	}

	public void mStopSound()
	{
		pSoundSource.Stop();
		pLoopSource.Stop();
	}

	//############################################################################################################################
	//	Music
	//############################################################################################################################
	/// <summary>
	/// Plays the music clip of that name; nothing plays while music is off. The last argument is
	/// not used (the only caller passes 0).
	/// </summary>
	public void mPlayMusic(string aName, bool aLoop, int aUnused)
	{
		if (!pMusicEnabled)
		{
			return;
		}
		for (int i = 0; i < pMusics.Length; i++)
		{
			if (pMusics[i] != null && pMusics[i].name == aName)
			{
				pMusicSource.clip = pMusics[i];
				pMusicSource.loop = aLoop;
				pMusicSource.Play();
				return;
			}
		}
	}

	public void mStopMusic()
	{
		pMusicSource.Stop();
	}

	public void mReset(bool aSound, bool aMusic)
	{
		if (aSound)
		{
			mStopSound();
		}
		if (aMusic)
		{
			mStopMusic();
		}
	}

	//############################################################################################################################
	//	Capabilities
	//############################################################################################################################
	public void mSetSoundCapabilities(bool aEnabled)
	{
		pSoundEnabled = aEnabled;
		if (!aEnabled)
		{
			mStopSound();
		}
	}

	public bool mGetSoundCapabilities()
	{
		return pSoundEnabled;
	}

	public void mSetMusicCapabilities(bool aEnabled)
	{
		pMusicEnabled = aEnabled;
		if (!aEnabled)
		{
			mStopMusic();
		}
	}

	public bool mGetMusicCapabilities()
	{
		return pMusicEnabled;
	}

	//############################################################################################################################
	//	Init
	//############################################################################################################################
	private void Awake()
	{
		// Registered in Awake so other scripts can reach it from their Start.
		clGameRefs.pSoundManager = this;
		pSoundSource = gameObject.AddComponent<AudioSource>();
		pLoopSource = gameObject.AddComponent<AudioSource>();
		pMusicSource = gameObject.AddComponent<AudioSource>();
	}
}
