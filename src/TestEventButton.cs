/*
 * Shows a copy of the new-best-score effect on click. It clones the template under the same
 * parent, places and scales the copy, activates it and plays the matching sound.
 */
using UnityEngine;
using GameDef;

public class TestEventButton : MonoBehaviour {

	void OnClick()
	{
		GameObject effectA = Instantiate (GVarSets.gCocktailMgr.mObjNewBestScoreEffect, Vector3.zero, Quaternion.identity) as GameObject;
		effectA.transform.parent = GVarSets.gCocktailMgr.mObjNewBestScoreEffect.transform.parent;
		effectA.transform.localPosition = new Vector3 (0f, -400f, -400f);
		effectA.transform.localScale = new Vector3 (480f, 480f, 480f);
		effectA.SetActive (true);
		GVarSets.gAudioMgr.PlayAudioClipNewBestScore ();
	}

	void Update()
	{

	}
}
