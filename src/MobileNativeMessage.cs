/// <summary>
/// A message popup of the device's with one button.
/// </summary>
public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        MNAndroidMessage.Create(title, message);
    }
}
