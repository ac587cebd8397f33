/// <summary>
/// A yes/no popup of the device's. OnComplete gets the button pressed.
/// </summary>
public class MobileNativeDialog
{
    public System.Action<MNDialogResult> OnComplete = delegate(MNDialogResult obj) {};

    public MobileNativeDialog(string title, string message)
    {
        MNAndroidDialog.Create(title, message, "Yes", "No").OnComplete += result => OnComplete(result);
    }
}
