/*
 * Opens the share view with the saved score when the button is clicked.
 */
using UnityEngine;

public class MainButEventShare : MonoBehaviour {

	void OnClick()
	{
		ExtendPlugin.ShowShareView(GVarSets.gDataMgr.mData.mScore);
	}
}
