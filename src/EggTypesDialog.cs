/*
 * Explains egg types. Each of five handlers sets a description and swaps the preview texture,
 * loaded by name from Resources under Graphic/Mainview, and Show selects the first egg's text and
 * image.
 */
using UnityEngine;
using loader;

public class EggTypesDialog : Dialog {
	public UILabel desc;
	public UITexture child;
	public UIToggle egg1;
	public UIToggle egg2;
	public UIToggle egg3;
	public UIToggle egg4;
	public UIToggle egg5;

	public override void Show() {
		base.Show ();
		Egg1Handler ();
	}

	public void Hide() {
		base.Hide ();
	}

	public void Egg1Handler() {
		desc.text = "Dog will look identhical to the one of the parents";
		LoadChildImage ("bird_male");
	}

	public void Egg2Handler() {
		desc.text = "Dog will inherit colors from both parents";
		LoadChildImage ("bird_yellow");
	}

	public void Egg3Handler() {
		desc.text = "Dog will inherit mixed colors of the parents";
		LoadChildImage ("bird_blue");
	}

	public void Egg4Handler() {
		desc.text = "Dog will have exotic colors unrelated to it's parents";
		LoadChildImage ("bird_violet");
	}

	public void Egg5Handler() {
		desc.text = "COMING SOON!";
		LoadChildImage ("question_mark");
	}

		

	public void LoadChildImage(string childName) {
		ResetTexture(child);
		// Resources.Load returns null for a missing asset, which leaves the preview empty.
		child.mainTexture = Resources.Load("Graphic/Mainview/" + childName) as Texture;
	}


	public void ResetTexture(UITexture texture) {
		texture.mainTexture = null;

		// Destroys every child of the texture object. The loop ends only if each destroy removes
		// the child from the parent right away.
		while (texture.transform.childCount > 0) {
			NGUITools.Destroy(texture.transform.GetChild(0).gameObject);
		}	
	}
}
