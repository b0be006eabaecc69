/*
 * Turns the about panel into view when the button is clicked. Init places the panel according to
 * the screen height and tilts it -90 degrees about z. OnClick starts the turn, and Update rotates
 * the panel a quarter turn over several frames, then shows the back button and hides this one. The
 * button is pushed 1000 units aside while the turn runs and is moved back before it hides.
 */
using UnityEngine;

public class MainButEventAbout : MonoBehaviour {
	public UIButton mUiButBack;
	public UIPanel mPanelAbout;

	private bool isAni = false;
	private float roaValue = 0f;

	public void Init()
	{
		// Heights 960, 1136 and 1024 each get a y of minus half the height. Any other height falls
		// back to the 960 layout.
		if(GVarSets.gCocktailMgr.giScreenHeight == 960)
		{
				mPanelAbout.gameObject.transform.localPosition = new Vector3(319, -480f, -20f);
				mPanelAbout.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
		}
		else if(GVarSets.gCocktailMgr.giScreenHeight == 1136)
		{
				mPanelAbout.gameObject.transform.localPosition = new Vector3(319, -568f, -20f);
				mPanelAbout.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
		}
		else if(GVarSets.gCocktailMgr.giScreenHeight == 1024)
		{
				mPanelAbout.gameObject.transform.localPosition = new Vector3(383f, -512f, -20f);
				mPanelAbout.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
		}
		else
		{
				mPanelAbout.gameObject.transform.localPosition = new Vector3(319, -480f, -20f);
				mPanelAbout.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
		}
	}
	
	void OnClick()
	{
		isAni = true;

		GVarSets.isAboutPanel = true;
		// Moved 1000 units right so it cannot be tapped during the turn; moved back once it hides.
		transform.localPosition = new Vector3 (transform.localPosition.x + 1000, transform.localPosition.y, transform.localPosition.z);
	}

	void Update()
	{
		// roaValue counts up toward pi/2 at 2 per second, so the turn ends after about 0.79 s.
		if (isAni && roaValue < Mathf.PI/2) 
			{	
					float value = Time.deltaTime * 2f;
					roaValue += value;
					
					mPanelAbout.transform.RotateAround(new Vector3(0f, 0f, 1f), value);
			}

		// Not an else: the frame that carries roaValue past pi/2 also finishes the turn, and
		// resetting the rotation to identity drops the overshoot.
		if (isAni && roaValue > Mathf.PI/2) {   
			mPanelAbout.transform.localRotation = Quaternion.identity;
			transform.localPosition = new Vector3 (transform.localPosition.x - 1000, transform.localPosition.y, transform.localPosition.z);
			mUiButBack.transform.gameObject.SetActive(true);
			transform.gameObject.SetActive(false);

			isAni = false;
			roaValue = 0f;
		}	
	}
}
