/*
 * Toggles all game sound on click by flipping GVarSets.isOpenBgAudio, swapping the button sprite
 * to match, and muting or unmuting the listener.
 */
using UnityEngine;

public class CtlAudioOpenEvent : MonoBehaviour {
	public UISprite ctlAudioSpt;

	void OnClick()
	{
		GVarSets.isOpenBgAudio = ! GVarSets.isOpenBgAudio;

		if (GVarSets.isOpenBgAudio) {
				ctlAudioSpt.spriteName = "ctlAudio";

				GVarSets.gAudioMgr.Run ();
		} else {            
				ctlAudioSpt.spriteName = "ctlAudioNo";
        
				GVarSets.gAudioMgr.Stop ();
		}
	}

	void Update()
	{

	}
}
