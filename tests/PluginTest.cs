using com.common.android;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-ins' state is static: each test destroys the last PluginManager, drops its messages and
// starts again from a new activity, as the program does.
public abstract class PluginTest
{
    protected PluginTest()
    {
        UnityEngine.Object.Destroy(GameObject.Find("[PluginManager]"));
        Time.Pass(1);
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
        AudioListener.volume = 1;
        AdsManager.filled.Clear();
        RuntimePermission.allowed = 0;
        RateTool.rated = false;
        InternalSDK.lastAlert = null;
        new LaunchActivity();
    }

    protected static PluginManager plugins => PluginManager.Instance;

    protected static void Send(string methodName, string message = "")
    {
        UnityPlayer.UnitySendMessage("[PluginManager]", methodName, message);
        Time.Pass(0.1f);
    }
}
