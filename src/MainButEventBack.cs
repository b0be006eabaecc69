using UnityEngine;

/// <summary>
/// Rotates the about panel back by a quarter turn and restores the about button.
/// </summary>
public class MainButEventBack : MonoBehaviour {
	public UIPanel mPanelAbout;
	public UIButton mUiButAbout;
	
	private bool isAni = false;
	private float roaValue = 0f;
	
	private Vector3 oldAboutButPos;
	private Vector3 oldHelpButPos;

	// Use this for initialization
	void Start () {
		// The about button is in place here: it moves back before it hides.
		oldAboutButPos = mUiButAbout.transform.localPosition;
	}
	
	void OnClick()
	{	
		isAni = true;
	}
	
	void Update () 
	{
		if (isAni && roaValue < Mathf.PI/2) 
		{	
			float value = Time.deltaTime * 2f;
			roaValue += value;
			
			// Negative step undoes the about button's rotation.
			mPanelAbout.transform.RotateAround(new Vector3(0f, 0f, 1f), -value);
		}
		
		if (isAni && roaValue > Mathf.PI/2) 
		{
			transform.gameObject.SetActive(false);
			mUiButAbout.transform.gameObject.SetActive(true);

			isAni = false;
			roaValue = 0f;
			
			mUiButAbout.transform.localPosition = oldAboutButPos;
		}
	}
}
