/*
 * Forwards three calls by name to a com.common.android.InternalSDK object made with this class:
 * setting the object name, opening the rating page and showing an alert.
 */
using UnityEngine;

public class InternalSDKManagerScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.InternalSDK");

    public void setGameObjectNameForInternal(string gameObjectName)
    {
        m_plugin.Call("setGameObjectNameForInternal", gameObjectName);
    }

    public void rateUs()
    {
        m_plugin.Call("rateUs");
    }

    public void popAlertDialog(string message)
    {
        m_plugin.Call("popAlertDialog", message);
    }
}
