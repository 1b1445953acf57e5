/*
 * Hands the game object name to a com.common.android.NewsBlast object made with this class.
 */
using UnityEngine;

public class NewsBlastScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.NewsBlast");

    public void SetGameObjectNameForNB(string gameObjectName)
    {
        m_plugin.Call("setGameObjectNameForNB", gameObjectName);
    }
}
