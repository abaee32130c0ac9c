using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a language selection menu.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// When languages are known, the popup is rebuilt from them and shows the current one.
		// Otherwise it keeps its own items.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// UIPopupList.current is the popup raising onChange.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
