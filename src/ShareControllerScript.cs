/*
 * Hands the game object name to a com.common.android.Share object made with this class.
 */
using UnityEngine;

public class ShareControllerScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.Share");

    public void SetGameObjectNameForShare(string gameObjectName)
    {
        m_plugin.Call("setGameObjectNameForShare", gameObjectName);
    }
}
