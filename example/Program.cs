// The host's part: Android's activity and ad network, Unity starting the script and loading scene 1, then
// one native message a line from standard input: "MethodName" or "MethodName message".
using System;
using com.common.android;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;

new LaunchActivity();
foreach (string adType in args)
{
    AdsManager.filled.Add(int.Parse(adType));
}
_ = PluginManager.Instance;
SceneManager.LoadScene(1);
Time.Pass(1);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] parts = line.Split(' ', 2);
    UnityPlayer.UnitySendMessage("[PluginManager]", parts[0], parts.Length > 1 ? parts[1] : "");
    Time.Pass(1);
}
