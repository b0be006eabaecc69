// Small working replacement for the NGUI parts that the scripts call: widgets that hold what they
// show, the position and alpha tweens run by the engine stand-in's frame loop, and PlaySound.
// Taps reach scripts as NGUI sends them: SendMessage("OnClick") on the tapped object.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
	public int depth;
}

public class UISlicedSprite : UISprite {
}

public class UITexture : MonoBehaviour {
}

public class UIButton : MonoBehaviour {
}

public class UIAtlas : MonoBehaviour {
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight;
	public int minimumHeight;
	public int maximumHeight;
}

/// <summary> Moves a value from 'from' to 'to' over duration seconds, then calls onFinished. </summary>
public abstract class UITweener : MonoBehaviour {
	public delegate void OnFinished(UITweener tween);
	public OnFinished onFinished;
	public float duration;
	float mTime;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new() {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.mTime = 0f;
		tween.onFinished = null;
		tween.enabled = true;
		return tween;
	}

	void Update() {
		mTime += Time.deltaTime;
		if (mTime < duration) {
			Sample(mTime / duration);
			return;
		}
		Sample(1f);
		enabled = false;
		if (onFinished != null) {
			onFinished(this);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void Sample(float f) {
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}

public class TweenAlpha : UITweener {
	public float from;
	public float to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIPanel>().alpha;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float f) {
		GetComponent<UIPanel>().alpha = from + (to - from) * f;
	}
}

public static class NGUITools {
	/// <summary> Starts the clip on a new source and returns it; nothing is heard, the sound is printed. </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) {
		AudioSource source = new AudioSource();
		source.clip = clip;
		source.volume = volume;
		source.isPlaying = true;
		Console.WriteLine("[sound] " + clip.name + " at volume " + volume + (AudioListener.volume == 0f ? " (muted)" : ""));
		return source;
	}
}
