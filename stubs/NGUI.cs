// Small working replacement for the NGUI parts the scripts use: tweens on unscaled time, the popup
// list with its change event, event delegates and the language setting.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(int way)
	{
		direction = way;
		enabled = true;
	}

	// Unscaled, so a panel still slides while the game is paused.
	void Update()
	{
		if (direction == 0) return;
		factor = Math.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
		Sample(factor);
		if (factor == 0f || factor == 1f) direction = 0;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenVolume : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f) { GetComponent<AudioSource>().volume = from + (to - from) * f; }
}

public class EventDelegate
{
	public delegate void Callback();
	Callback mCallback;

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var d = new EventDelegate { mCallback = callback };
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToList()) d.mCallback();
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public static class Localization
{
	public static string[] knownLanguages;

	// The chosen language is kept in PlayerPrefs; until one is chosen it is the first known one.
	public static string language
	{
		get { return PlayerPrefs.GetString("Language", knownLanguages == null ? "English" : knownLanguages[0]); }
		set { PlayerPrefs.SetString("Language", value); }
	}

	// A localization file's first line is "KEY" and then one column a language.
	public static void LoadCSV(string text)
	{
		knownLanguages = text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();
	}
}
