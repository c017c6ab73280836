/*
 * Builds the language picker, a force-show dialog listing one LanguagesItem per entry in the
 * user's config supportedLanguages. Init clears any rows left from an earlier opening, creates the
 * new rows and repositions the grid. Each row is handed this dialog so its click can hide it.
 */
using System;
using System.Collections.Generic;
using manager;
using data;
using UnityEngine;

public class LanguagesSelectDialog : Dialog {

	public UILabel title;
	public UIGrid uiGrid;
	public GameObject languagePrefab;
	private IList<LanguagesItem> languageItemList = new List<LanguagesItem>();

	public override void InitDialogMode ()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}
	void Start () 
	{
		title.text = StringsConstants.choose_language;
	}
		

	public void CreateLanguageItem (SupportedLanguageData supportedLanguageData)
	{
		try
		{
			LanguagesItem item = NGUITools.AddChild(uiGrid.gameObject, languagePrefab).GetComponent<LanguagesItem>();		
			item.InitLanguageItem(this, supportedLanguageData);
			this.languageItemList.Add(item);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
			Debug.Log(e.StackTrace);
			// Failures are logged, then rethrown to the caller, so the grid is not repositioned
			// for a failed row.
			throw e;
		}
		uiGrid.Reposition ();
	}

	public void Init()
	{
		gameScene = GameScene.instance;
		ClearLanguagesGridView ();
		CreateLanguagesList ();
		uiGrid.Reposition ();
	}

	public void CreateLanguagesList()
	{
		// Rows appear in the dictionary's enumeration order.
		foreach (KeyValuePair<string,SupportedLanguageData> keyValue in DataManager.GetInstanse().userData.configData.supportedLanguages) 
		{
			CreateLanguageItem(DataManager.GetInstanse().userData.configData.supportedLanguages[keyValue.Key]);
		}
	}

	public void ClearLanguagesGridView()
	{
		// The loop ends only if each destroy removes the child from the grid's transform right
		// away, so childCount drops on every pass.
		while (this.uiGrid.transform.childCount > 0)
		{
			NGUITools.Destroy(this.uiGrid.transform.GetChild(0).gameObject);
		}
	}
}
