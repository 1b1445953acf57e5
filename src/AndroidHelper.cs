using UnityEngine;

public class AndroidHelper
{
    /// The running activity, as NotifyUnityIsReady reaches it.
    public static AndroidJavaObject getObj()
    {
        return new AndroidJavaClass("com.common.android.LaunchActivity").GetStatic<AndroidJavaObject>("actInstance");
    }
}
