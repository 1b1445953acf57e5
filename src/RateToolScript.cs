/*
 * Forwards the object name and the hasRated query to a com.common.android.RateTool object;
 * HasRated returns its bool unchanged.
 */
using UnityEngine;

public class RateToolScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.RateTool");

    public void SetGameObjectNameForRT(string gameObjectName)
    {
        m_plugin.Call("setGameObjectNameForRT", gameObjectName);
    }

    public bool HasRated()
    {
        return m_plugin.Call<bool>("hasRated");
    }
}
