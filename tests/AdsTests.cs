/*
 * Checks PluginManager's ad handling through native messages: which ad a reward request shows,
 * when the sound is muted and restored, which events and alerts follow, and that removing ads by
 * purchase outlasts the object. Tests fill AdsManager.filled, call PluginManager or send a
 * message, then let frames pass so that queued messages arrive before asserting.
 */
using System.Collections.Generic;
using com.common.android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : PluginTest
{
    /// <summary>
    /// One entry per reward event: item, amount and skipped flag.
    /// </summary>
    private readonly List<string> rewards = new List<string>();

    public AdsTests()
    {
        plugins.OnAdsRewardHandler += (item, amount, skipped) => rewards.Add(item + " " + amount + " " + skipped);
    }

    [Fact]
    public void RewardedAdMutesRewardsAndRestoresVolume()
    {
        AdsManager.filled.Add(2724);
        AudioListener.volume = 0.6f;

        // The rewarded ad is shown and removed from filled, but its OnAdsExpanded is only queued,
        // so the 0.1 s pass (three frames) must deliver it before the volume reads 0.
        Assert.True(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Time.Pass(0.1f);
        Assert.Equal(0, AudioListener.volume);
        Send("OnRewarded", "{\"item_name\":\"coins\",\"amount\":5,\"isskipped\":0}");
        Send("OnAdsCollapsed", "{\"ad_type\":2724}");

        // isskipped 0 arrives as False, and the collapse restores the 0.6 set before the ad.
        Assert.Equal(new[] { "coins 5 False" }, rewards);
        Assert.Equal(0.6f, AudioListener.volume);
    }

    [Fact]
    public void RewardPassesMissingItemAndSkip()
    {
        // Without item_name the missing node reads as an empty string, hence the leading space;
        // isskipped 1 becomes True.
        Send("OnRewarded", "{\"amount\":2,\"isskipped\":1}");

        Assert.Equal(new[] { " 2 True" }, rewards);
    }

    [Fact]
    public void InterstitialFallbackRewardsOnlyItsOwnClose()
    {
        AdsManager.filled.Add(2722);

        // Only 2722 is filled, so the rewarded attempt fails and the interstitial is shown,
        // returning true.
        Assert.True(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Send("OnAdsCollapsed", "{\"ad_type\":2722}");
        Send("OnAdsCollapsed", "{\"ad_type\":2722}");

        // Only the first collapse pays the RewardCross reward; repeating it adds nothing.
        Assert.Equal(new[] { "RewardCross 1 False" }, rewards);
    }

    [Fact]
    public void NothingFilledShowsTheAlert()
    {
        Assert.False(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Assert.Equal("Please check your internet & try later!", InternalSDK.lastAlert);
    }

    [Fact]
    public void SecondCallWithinASecondShowsNothing()
    {
        AdsManager.filled.UnionWith(new[] { 2724, 2722 });
        Assert.True(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Time.Pass(0.5f);
        Send("OnAdsCollapsed", "{\"ad_type\":2724}");

        // Counting Send's three frames, 0.6 s have passed: the call shows nothing, consumes no ad
        // and raises no alert.
        Assert.False(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Assert.Contains(2722, AdsManager.filled);
        Assert.Null(InternalSDK.lastAlert);

        Time.Pass(0.5f);
        // At 1.1 s the call goes through, and with the rewarded ad used up the interstitial is
        // taken.
        Assert.True(plugins.ShowRewardAdOrShowCrossIfRewardNotReady());
        Assert.DoesNotContain(2722, AdsManager.filled);
    }

    [Fact]
    public void FailedAdsFallBackOrAlert()
    {
        AdsManager.filled.UnionWith(new[] { 2724, 2722 });
        AudioListener.volume = 0.8f;
        plugins.ShowRewardAdOrShowCrossIfRewardNotReady();
        Time.Pass(0.1f);

        // A rewarded playback failure restores the 0.8 volume and falls back to the interstitial,
        // consuming it, without an alert.
        Send("OnAdsFailed", "{\"ad_type\":2724,\"error_msg\":\"VIDEO_PLAYBACK_ERROR\"}");
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.DoesNotContain(2722, AdsManager.filled);
        Assert.Null(InternalSDK.lastAlert);

        // When that fallback interstitial also fails, no ad is left and the alert appears.
        Send("OnAdsFailed", "{\"ad_type\":2722,\"error_msg\":\"INTERSTITIAL_SHOWING_ERROR\"}");
        Assert.Equal("Please check your internet & try later!", InternalSDK.lastAlert);

        // An ordinary interstitial's failure shows nothing; a playback error with no interstitial alerts.
        InternalSDK.lastAlert = null;
        Send("OnAdsFailed", "{\"ad_type\":2722,\"error_msg\":\"INTERSTITIAL_SHOWING_ERROR\"}");
        Assert.Null(InternalSDK.lastAlert);
        Send("OnAdsFailed", "{\"ad_type\":2724,\"error_msg\":\"VIDEO_PLAYBACK_ERROR\"}");
        Assert.Equal("Please check your internet & try later!", InternalSDK.lastAlert);
    }

    [Fact]
    public void AdEventsFollowExpandAndCollapse()
    {
        List<string> events = new List<string>();
        plugins.OnAdsLoadedHandler += type => events.Add("loaded " + type);
        plugins.OnAdsFailedHandler += type => events.Add("failed " + type);
        plugins.OnAdsShowHandler += type => events.Add("show " + type);
        plugins.OnAdsRemoveHandler += type => events.Add("remove " + type);

        // Handlers receive AdType values; a failure without error_msg still raises the failed
        // event.
        Send("OnAdsLoaded", "{\"ad_type\":2722}");
        Send("OnAdsFailed", "{\"ad_type\":2724}");
        Send("OnAdsExpanded", "{\"ad_type\":2720}");
        Assert.True(plugins.CheckAdIsShowed(AdType.AdTypeBannerAds));
        Assert.False(plugins.CheckScreenAdIsShowed());

        Send("OnAdsExpanded", "{\"ad_type\":2722}");
        Assert.True(plugins.CheckScreenAdIsShowed());
        Send("OnAdsCollapsed", "{\"ad_type\":2722}");
        Assert.False(plugins.CheckScreenAdIsShowed());
        Assert.False(plugins.CheckAdIsShowed(AdType.AdTypeInterstitialAds));

        Assert.Equal(new[] { "loaded AdTypeInterstitialAds", "failed AdTypeRewardedAds", "show AdTypeBannerAds",
            "show AdTypeInterstitialAds", "remove AdTypeInterstitialAds" }, events);
    }

    [Fact]
    public void ThrowingHandlerDoesNotStopTheCallback()
    {
        // An escaping exception would surface through Time.Pass inside Send and fail the test; the
        // shown state and muting must still happen.
        plugins.OnAdsShowHandler += type => throw new System.InvalidOperationException();

        Send("OnAdsExpanded", "{\"ad_type\":2724}");

        Assert.True(plugins.CheckAdIsShowed(AdType.AdTypeRewardedAds));
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void AdsRemovedByPurchaseStayRemoved()
    {
        AdsManager.filled.UnionWith(new[] { 2720, 2722, 2724, 2725 });
        SceneManager.LoadScene(1);
        Time.Pass(1);
        Assert.True(plugins.CheckAdIsShowed(AdType.AdTypeBannerAds));

        plugins.IsAdRemovedByIAP = true;
        Time.Pass(0.1f);
        // The flag is saved, every filled type is gone, 2725 included, and the banner is
        // collapsed.
        Assert.Equal(1, PlayerPrefs.GetInt("IsAdRemovedByIAP", 0));
        Assert.Empty(AdsManager.filled);
        Assert.False(plugins.CheckAdIsShowed(AdType.AdTypeBannerAds));

        plugins.IsAdRemovedByIAP = false;
        Assert.True(plugins.IsAdRemovedByIAP);

        PluginManager first = plugins;
        Object.Destroy(first.gameObject);
        AdsManager.filled.Add(2720);
        // Reading plugins after the destroy yields a new instance that restores the flag from
        // PlayerPrefs; the destroy also dropped the old components' timers.
        Assert.True(plugins.IsAdRemovedByIAP);
        Time.Pass(2);
        Assert.NotSame(first, plugins);
        Assert.Contains(2720, AdsManager.filled);
    }
}
