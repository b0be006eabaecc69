/*
 * Plays the game's sound effects and mode music through NGUITools.PlaySound, and keeps the
 * returned AudioSource for the main, normal-mode and time-mode tracks so they can be stopped
 * later. Stop and Run mute and unmute everything through the global AudioListener volume. The
 * time-out sound plays at most once plus one optional second time per round, tracked by two flags
 * that Reset clears. A mode track is either cut at once or lowered to 0.2 and ended 2 seconds
 * later by a coroutine, and starting that mode's music again cancels the coroutine by name.
 */
using UnityEngine;
using System.Collections;

public class GGAudioManager : MonoBehaviour {
	public AudioClip audioClipTimeOut;
	public AudioClip audioClipWaterThrough;
	public AudioClip audioClipSuccess;
	public AudioClip audioClipFail;
	public AudioClip audioClipMain;
	public AudioClip audioClipNormalMode;
	public AudioClip audioClipTimeMode;
	public AudioClip audioClipNewBestScore;
	public AudioClip audioClipButTap;
	public AudioClip audioClipButDouTap;
	
	AudioSource audioSrcMain;
	AudioSource audioSrcNormalMode;
	AudioSource audioSrcTimeMode;

	/// <summary>
	/// Set by the first and second time-out plays and cleared only by Reset, which the
	/// round-starting code calls after each new round.
	/// </summary>
	bool isClipTimeOutPlayed = false;
	bool isClipTimeOutPlayedSec = false;
	
	public float volume = 1.0f;
	public float pitch = 1.0f;

	public void Stop()
	{
		// Sets the global listener volume, so every source in the game goes silent, not only those
		// started here; Run restores it to 1.
		AudioListener.volume = 0;
	}

	public void Run()
	{
		AudioListener.volume = 1;
	}

	public void Reset()
	{
		isClipTimeOutPlayed = false;
		isClipTimeOutPlayedSec = false;
	}

	/// <summary>
	/// A first call with again false plays once, and a later call with again true plays the second
	/// time. A first call with again true plays both at once. After both flags are set, no call
	/// plays until Reset.
	/// </summary>
	public void PlayAudioClipTimeOut(float vol, bool again)
	{		
        if(!isClipTimeOutPlayed)
		{
			NGUITools.PlaySound(audioClipTimeOut, vol, pitch);

			isClipTimeOutPlayed = true;
		}

		if(!isClipTimeOutPlayedSec && again)
		{
			NGUITools.PlaySound(audioClipTimeOut, vol, pitch);
            isClipTimeOutPlayedSec = true;
        }
	}

	public void PlayAudioClipWaterThrough()
	{
		NGUITools.PlaySound (audioClipWaterThrough, 0.1f, pitch);
	}

	public void PlayAudioClipSuccess(float vol)
	{
		NGUITools.PlaySound(audioClipSuccess, vol, pitch);
	}

	public void PlayAudioClipButTap(float vol)
	{
		NGUITools.PlaySound(audioClipButTap, vol, pitch);
	}

	public void PlayAudioClipButDouTap(float vol)
	{
		NGUITools.PlaySound(audioClipButDouTap, vol, pitch);
	}

	public void PlayAudioClipFail()
	{
		NGUITools.PlaySound (audioClipFail, 0.2f, pitch);
	}

	public void PlayAudioClipNewBestScore()
	{         
		NGUITools.PlaySound(audioClipNewBestScore, volume, pitch);
	}

	public void PlayAudioClipMain()
	{
		// Keeps the source so that StopAudioClipMain can end it later.
		audioSrcMain = NGUITools.PlaySound(audioClipMain, 0.2f, pitch);
	}

	public void StopAudioClipMain()
	{
		if(audioSrcMain != null)
		{
			audioSrcMain.Stop();
			audioSrcMain = null;
		}
	}

	public void PlayAudioClipNormalMode()
	{
		// Cancels a pending delayed stop from StopAudioClipNormalMode(false). Without this, that
		// coroutine would stop and null the newly started track 2 seconds later.
		StopCoroutine("StopEndAudioClipNormalMode");
		audioSrcNormalMode = NGUITools.PlaySound(audioClipNormalMode, 0.4f, pitch);
		audioSrcNormalMode.volume = 0.4f;
	}

	public void PlayAudioClipTimeMode()
	{
		StopCoroutine("StopEndAudioClipTimeMode");
		audioSrcTimeMode = NGUITools.PlaySound(audioClipTimeMode, 0.4f, pitch);
		audioSrcTimeMode.volume = 0.4f;
	}

	/// <summary>
	/// With isReturn true the track stops at once. With false it drops to volume 0.2, and
	/// StopEndAudioClipNormalMode stops it 2 seconds later.
	/// </summary>
	public void StopAudioClipNormalMode(bool isReturn)
	{
		if (isReturn)
		{
			if(audioSrcNormalMode != null)
			{
				audioSrcNormalMode.Stop();
				audioSrcNormalMode = null;
			}
		}
		else
		{
			if(audioSrcNormalMode != null)
			{
				audioSrcNormalMode.volume = 0.2f;
			}

			// Started by name as a string so that StopCoroutine with the same name in
			// PlayAudioClipNormalMode can cancel it.
			StartCoroutine("StopEndAudioClipNormalMode");
		}
	}

	IEnumerator StopEndAudioClipNormalMode()
	{
		yield return new WaitForSeconds (2f);

		if(audioSrcNormalMode != null)
		{
			audioSrcNormalMode.Stop();
			audioSrcNormalMode = null;
		}
	}

	public void StopAudioClipTimeMode(bool isReturn)
	{
		if (isReturn)
		{
			if(audioSrcTimeMode != null)
			{
				audioSrcTimeMode.Stop();
				audioSrcTimeMode = null;
			}
		}
		else
		{
			if(audioSrcTimeMode != null)
			{
				audioSrcTimeMode.volume = 0.2f;
			}

			// Same delayed stop as the normal-mode track, cancelled by name in
			// PlayAudioClipTimeMode.
			StartCoroutine("StopEndAudioClipTimeMode");
		}
	}
	
	IEnumerator StopEndAudioClipTimeMode()
	{
		yield return new WaitForSeconds (2f);
		
		if(audioSrcTimeMode != null)
		{
			audioSrcTimeMode.Stop();
			audioSrcTimeMode = null;
		}
	}
}
