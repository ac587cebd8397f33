/*
 * Shows a native message with one button. Create builds a host GameObject, fills in the text and
 * calls init. onPopUpCallBack then reports YES whatever the button and destroys that object.
 */
using UnityEngine;

public class MNAndroidMessage : MNPopup {

	public string ok;


	public static MNAndroidMessage Create(string title, string message) {
		return Create(title, message, "Ok");
	}
	
	public static MNAndroidMessage Create(string title, string message, string ok) {
		var go =  new GameObject("AndroidPopUp");
		var popup =  go.AddComponent<MNAndroidMessage>();
		
		popup.title = title;
		popup.message = message;
		popup.ok = ok;
		popup.init();

		return popup;
	}
	
	
	public void init() {
		MNAndroidNative.showMessage(title, message, ok);
	}	
	
	public void onPopUpCallBack(string buttonIndex) {	
		OnComplete(MNDialogResult.YES);
		GameObject.Destroy(gameObject);
	}
		
}
