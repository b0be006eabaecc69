/*
 * Resumes the game on click by clearing the pause on the shared manager.
 */
using UnityEngine;

public class CocktailEndCloseEvent : MonoBehaviour {

	void OnClick()
	{
		GVarSets.gCocktailMgr.SetGamePause (false);
	}
}
