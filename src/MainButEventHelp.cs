/*
 * Turns the help texture a quarter turn when clicked. It clears GVarSets.isAboutPanel and hides
 * the about button at once. When the turn ends it snaps the texture back to no rotation, shows the
 * back button if one is assigned and hides this one.
 */
using UnityEngine;

public class MainButEventHelp : MonoBehaviour {
	public UITexture    mUiTex;
	public UIButton		mUiButBack;
	public UIButton 	mUiButAbout;
	
	private bool isAni = false;
	private float roaValue = 0f;

	void OnClick()
	{
		isAni = true;

		GVarSets.isAboutPanel = false;
		mUiButAbout.transform.gameObject.SetActive (false);
	}
	
	void Update ()
	{
		if (isAni && roaValue < Mathf.PI/2) {	
			float value = Time.deltaTime * 2f;
			roaValue += value;
			
			mUiTex.transform.RotateAround(new Vector3(0f, 0f, 1f), value);
		}
		
		if (isAni && roaValue > Mathf.PI/2) {                       
			mUiTex.transform.localRotation = Quaternion.identity;
			
			if(mUiButBack != null)
			{
					mUiButBack.transform.gameObject.SetActive(true);
					transform.gameObject.SetActive(false);
			}
			
			isAni = false;
			roaValue = 0f;
		}
	}
}
