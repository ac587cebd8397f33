using UnityEngine;

public class MNAndroidDialog : MNPopup {

	public string yes;
	public string no;

	/// <summary>
	/// Hosts the yes/no popup on a new GameObject named "AndroidPopUp", as MNAndroidMessage does.
	/// </summary>
	public static MNAndroidDialog Create(string title, string message, string yes, string no) {
		var go =  new GameObject("AndroidPopUp");
		var popup =  go.AddComponent<MNAndroidDialog>();

		popup.title = title;
		popup.message = message;
		popup.yes = yes;
		popup.no = no;
		MNAndroidNative.showDialog(title, message, yes, no);

		return popup;
	}

	/// <summary>
	/// Button 0 is yes, any other no. The host is destroyed right after.
	/// </summary>
	public void onPopUpCallBack(string buttonIndex) {
		OnComplete(buttonIndex == "0" ? MNDialogResult.YES : MNDialogResult.NO);
		GameObject.Destroy(gameObject);
	}
}
