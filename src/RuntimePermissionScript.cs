/*
 * Forwards the object name and permission requests to a com.common.android.RuntimePermission
 * object; the answer comes back as a message, not a return value.
 */
using UnityEngine;

public class RuntimePermissionScript
{
    private AndroidJavaObject m_plugin = new AndroidJavaObject("com.common.android.RuntimePermission");

    public void setGameObjectName(string gameObjectName)
    {
        m_plugin.Call("setGameObjectName", gameObjectName);
    }

    public void requestRuntimePermissions(int requestCode, long permissions)
    {
        m_plugin.Call("requestRuntimePermissions", requestCode, permissions);
    }
}
