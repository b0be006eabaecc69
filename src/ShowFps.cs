/*
 * Counts frames, and once updateInterval seconds of real time have passed sets fps to frames
 * divided by elapsed time; OnGUI shows it to two decimals.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour {
	public float updateInterval = 0.5f;
	private float lastInterval;
	private int frames;
	private float fps;

	void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	void OnGUI () {
		GUILayout.Label("    Fps:" + fps.ToString("f2"));
	}

	void Update() {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval) {
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
