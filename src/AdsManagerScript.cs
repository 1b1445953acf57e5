/*
 * Forwards ad calls by name to a com.common.android.AdsManager object made with this class; ShowAd
 * returns the bool that showAd gives back.
 */
using UnityEngine;

public class AdsManagerScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.AdsManager");

    public void SetGameObjectName(string gameObjectName)
    {
        m_plugin.Call("setGameObjectName", gameObjectName);
    }

    public bool ShowAd(int adType)
    {
        return m_plugin.Call<bool>("showAd", adType);
    }

    public void RemoveAd(int adType)
    {
        m_plugin.Call("removeAd", adType);
    }
}
