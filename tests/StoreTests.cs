/*
 * Checks how PluginManager turns store, restore, share, NewsBlast, rating, permission and quit
 * messages into events, alerts and flags. Most tests subscribe recorders, send messages through
 * Send and compare the recorded order; timing tests count frames of 1/30 s, so Send's 0.1 s is
 * three frames.
 */
using System.Collections.Generic;
using com.common.android;
using UnityEngine;
using Xunit;

public class StoreTests : PluginTest
{
    private readonly List<string> events = new List<string>();

    [Fact]
    public void PurchaseResultsPassThePlainId()
    {
        plugins.OnPurchaseSuccessEvent += id => events.Add("success " + id);
        plugins.OnPurchaseFailedEvent += id => events.Add("failed " + id);
        plugins.OnPurchaseCancelledEvent += id => events.Add("cancelled " + id);

        // product_id reaches the handlers without its JSON quotes.
        Send("OnPurchaseSuccess", "{\"product_id\":\"noads\"}");
        Send("OnPurchaseFailed", "{\"product_id\":\"noads\"}");
        Send("OnPurchaseCancelled", "{\"product_id\":\"noads\"}");

        Assert.Equal(new[] { "success noads", "failed noads", "cancelled noads" }, events);
    }

    [Fact]
    public void RestoreQueryGivesTheIdsOrNull()
    {
        List<string[]> found = new List<string[]>();
        plugins.OnRestoreQuerySuccessEvent += ids => found.Add(ids);

        Send("OnRestoreQuerySuccess", "{\"product_ids\":[\"a\",\"b\"]}");
        Assert.Equal("Restore successfully!", InternalSDK.lastAlert);
        // An empty message gives a null array and the no-purchases alert instead of the success
        // one.
        Send("OnRestoreQuerySuccess");

        Assert.Equal(new[] { new[] { "a", "b" }, null }, found);
        Assert.Equal("We could not find any previous purchases. No purchases were restored.", InternalSDK.lastAlert);
    }

    [Fact]
    public void RestoreResultsRaiseTheirEvents()
    {
        plugins.OnRestoreSuccessEvent += id => events.Add("success " + id);
        plugins.OnRestoreFailedEvent += id => events.Add("failed " + id);
        plugins.OnRestoreCancelledEvent += id => events.Add("cancelled " + id);
        plugins.OnNoRestoreEvent += () => events.Add("none");

        Send("OnRestoreSuccess", "{\"product_id\":\"noads\"}");
        Assert.Equal("Restore successfully!", InternalSDK.lastAlert);
        Send("OnRestoreFailed", "{\"product_id\":\"a\"}");
        Send("OnRestoreCancelled", "{\"product_id\":\"b\"}");
        Send("OnNoRestore");

        Assert.Equal(new[] { "success noads", "failed a", "cancelled b", "none" }, events);
        // The last alert is the no-purchases text, not the success one.
        Assert.Equal("No purchases were restored.", InternalSDK.lastAlert);
    }

    [Fact]
    public void StoreRequestStaysOnForASecondAfterItEnds()
    {
        plugins.OnStartIapEvent += () => events.Add("start");
        plugins.OnEndIapEvent += () => events.Add("end");
        plugins.OnProductsNotReadyEvent += () => events.Add("not ready");

        Send("OnProductRequestBegin");
        Assert.True(plugins.isIap);
        Send("OnProductRequestEnd");
        Time.Pass(0.5f);
        // A new begin 0.6 s after the end keeps isIap on, still true 1.7 s after that first end.
        Send("OnProductRequestBegin");
        Time.Pass(1);
        Assert.True(plugins.isIap);

        Send("OnProductRequestEnd");
        // Counting Send's 0.1 s, isIap holds 0.9 s after the end and clears by 1.1 s.
        Time.Pass(0.8f);
        Assert.True(plugins.isIap);
        Time.Pass(0.2f);
        Assert.False(plugins.isIap);

        Send("OnProductsNotReady");
        // Each begin and end raises exactly one event.
        Assert.Equal(new[] { "start", "end", "start", "end", "not ready" }, events);
    }

    [Fact]
    public void ShareAndSaveResultsRaiseTheirEvents()
    {
        Share.gameObjectName = null;
        // The name was cleared, so reading sharePlugin must register "[PluginManager]" again on
        // the Android side.
        Assert.NotNull(plugins.sharePlugin);
        Assert.Equal("[PluginManager]", Share.gameObjectName);

        plugins.OnShareDidSuccessed += () => events.Add("shared");
        plugins.OnShareDidFailed += () => events.Add("share failed");
        plugins.OnImageSaveSuccessed += () => events.Add("saved");
        plugins.OnImageSaveFailed += () => events.Add("save failed");
        Send("OnShareSuccessed");
        Send("OnShareFailed");
        Send("OnSaveImageSuccessed");
        Send("OnSaveImageFailed");

        Assert.Equal(new[] { "shared", "share failed", "saved", "save failed" }, events);
    }

    [Theory]
    [InlineData("NBViewDidNotShow")]
    [InlineData("NBViewDidClickCancel")]
    [InlineData("viewDidClickOK")]
    public void NewsBlastHidesOnEachAnswer(string answer)
    {
        NewsBlast.gameObjectName = null;
        // Same check as for sharePlugin.
        Assert.NotNull(plugins.newsBlast);
        Assert.Equal("[PluginManager]", NewsBlast.gameObjectName);

        Send("NBViewDidShow");
        Assert.True(plugins.newsblastIsShow);
        Send(answer);
        Assert.False(plugins.newsblastIsShow);
    }

    [Fact]
    public void RatingOpensTheStorePage()
    {
        Assert.False(plugins.HasRated());

        // RateUs reaches InternalSDK.rateUs, which sets RateTool.rated at once; its
        // willShowStoreProductViewController message needs the 0.1 s pass to set isShowRate.
        plugins.RateUs();
        Time.Pass(0.1f);
        Assert.True(plugins.HasRated());
        Assert.True(plugins.isShowRate);

        Send("dismissedStoreProductViewController");
        Assert.False(plugins.isShowRate);
    }

    [Fact]
    public void PermissionFollowsWhatTheUserAllows()
    {
        List<bool> answers = new List<bool>();
        plugins.OnPermissionAction += answers.Add;

        // Each request is decided when made, from the mask allowed holds then: 0 denies, 8388608 |
        // 1 grants, 8388608 >> 1 (4194304) denies; the answers only arrive at the final pass.
        plugins.RequestPermission();
        RuntimePermission.allowed = 8388608 | 1;
        plugins.RequestPermission();
        RuntimePermission.allowed = 8388608 >> 1;
        plugins.RequestPermission();
        Time.Pass(0.1f);

        Assert.Equal(new[] { false, true, false }, answers);
    }

    [Fact]
    public void QuitReachesTheActivity()
    {
        // No frame passes, so the activity is reached by a direct call.
        plugins.QuitGame();

        Assert.True(LaunchActivity.actInstance.isFinishing);
    }
}
