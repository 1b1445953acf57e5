/*
 * Checks how PluginManager starts: one instance under "[PluginManager]", the activity told that
 * Unity is ready, and a banner shown only on its scene and never once ads were removed.
 */
using com.common.android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : PluginTest
{
    [Fact]
    public void StartsOnceAndTellsTheActivity()
    {
        PluginManager plugins = PluginManager.Instance;
        GameObject second = new GameObject("second");
        // Awake of a second copy runs inside AddComponent; the test expects that object destroyed
        // and the first kept.
        second.AddComponent<PluginManager>();

        Assert.Same(plugins.gameObject, GameObject.Find("[PluginManager]"));
        Assert.Same(plugins, PluginManager.Instance);
        Assert.False(second);
        Assert.Null(GameObject.Find("second"));
        Assert.True(LaunchActivity.actInstance.isUnityReady);
    }

    [Fact]
    public void BannerWaitsForItsScene()
    {
        AdsManager.filled.Add(2720);
        PluginManager plugins = PluginManager.Instance;
        // The base constructor loaded scene 0, where two seconds pass without the banner being
        // taken.
        Time.Pass(2);
        Assert.Contains(2720, AdsManager.filled);

        SceneManager.LoadScene(plugins.showBannerSceneIdx);
        Time.Pass(1);
        Assert.DoesNotContain(2720, AdsManager.filled);
        Assert.True(plugins.CheckAdIsShowed(AdType.AdTypeBannerAds));
    }

    [Fact]
    public void BannerNeverShowsWhenAdsWereRemoved()
    {
        // The flag is stored before the instance exists, so it is read at start.
        PlayerPrefs.SetInt("IsAdRemovedByIAP", 1);
        AdsManager.filled.Add(2720);
        PluginManager plugins = PluginManager.Instance;
        SceneManager.LoadScene(5);
        Time.Pass(2);

        Assert.True(plugins.IsAdRemovedByIAP);
        Assert.Contains(2720, AdsManager.filled);
    }
}
