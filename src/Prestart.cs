/*
 * Opens the menu form and then the logo form through the UI manager when the scene starts.
 */
using UnityEngine;

public class Prestart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.MenuForm);
		UFSingleton<UFUIManager>.Instance.ShowUIForm(UIFormName.LogoForm);
	}
}
