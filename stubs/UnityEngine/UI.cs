// Stand-in for Unity's UI module (UnityEngine.UI): the values the scripts set and read.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; }
	public class Image : MonoBehaviour { public float fillAmount = 1f; }
	public class RawImage : MonoBehaviour { public Texture texture; }
	public class Button : MonoBehaviour { public bool interactable = true; }

	public class Slider : MonoBehaviour
	{
		float mValue;
		public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
	}
}
