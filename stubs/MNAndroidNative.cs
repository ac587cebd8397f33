// Stand-in for the device's native popups: a popup is printed with its buttons, and the button that
// is pressed (the example's `answer N`) comes back as the message "onPopUpCallBack" with its index to
// the GameObject "AndroidPopUp" that asked first.
using System.Linq;
using UnityEngine;

public static class MNAndroidNative
{
    public static void showMessage(string title, string message, string ok) { Show(title, message, ok); }

    public static void showDialog(string title, string message, string yes, string no) { Show(title, message, yes, no); }

    private static void Show(string title, string message, params string[] buttons)
    {
        Debug.Log("[popup] " + title + ": " + message + "  " + string.Join(" ", buttons.Select((b, i) => "[" + i + " " + b + "]")));
    }

    // The example's part: false when no popup is showing.
    public static bool Answer(int button)
    {
        GameObject popup = GameObject.Find("AndroidPopUp");
        if (!popup)
            return false;
        popup.SendMessage("onPopUpCallBack", button.ToString());
        return true;
    }
}
