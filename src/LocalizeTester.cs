/*
 * Gathers the names of Localization's languages at Start. When ShowLanguageSelector is set, it
 * draws one immediate-mode button for each name. Clicking a button makes that name the current
 * language.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeTester : MonoBehaviour
{
	private void Start()
	{
		if (Localization.instance != null && Localization.instance.languages != null &&
			Localization.instance.languages.Length > 0)
		{
			mLanguages = new List<string>();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				mLanguages.Add(Localization.instance.languages[i].name);
			}
		}
	}
	
	public bool ShowLanguageSelector;
	private List<string> mLanguages;
	private int mButtonWidth = 120;
	private int mButtonHeight = 50;
	private int mButtonGap = 20;
	
	private void OnGUI()
	{
		if (ShowLanguageSelector && mLanguages != null && mLanguages.Count > 0)
		{
			int yPos = mButtonGap;
			foreach (string lang in mLanguages)
			{
				// Buttons are stacked down the left edge, so the first sits at y=20 and the next
				// at y=90 (20 + 50 + 20).
				if (GUI.Button(new Rect(mButtonGap, yPos, mButtonWidth, mButtonHeight), lang))
				{
					OnLanguageSelection(lang);
				}
				yPos += mButtonGap + mButtonHeight;
			}
		}
	}
	
	private void OnLanguageSelection(string language)
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = language;
		}
	}
}
