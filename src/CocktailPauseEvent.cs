/*
 * Pauses the game on click through the shared manager's SetGamePause(true).
 */
using UnityEngine;

public class CocktailPauseEvent : MonoBehaviour {
	
	void OnClick()
	{
		GVarSets.gCocktailMgr.SetGamePause (true);
	}
}
