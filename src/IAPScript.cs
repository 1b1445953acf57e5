/*
 * Hands the game object name to a com.common.android.IAP object made with this class, its only
 * forwarded call.
 */
using UnityEngine;

public class IAPScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.IAP");

    public void SetGameObjectNameForIAP(string gameObjectName)
    {
        m_plugin.Call("setGameObjectNameForIAP", gameObjectName);
    }
}
