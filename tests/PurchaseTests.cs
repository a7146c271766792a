using GoogleMobileAds.Api;
using Xunit;

/// <summary>
/// The test stands in for the ad SDK, which hands the handler a finished purchase.
/// </summary>
public class PurchaseTests : IInAppPurchaseResult
{
    bool finished;

    void IInAppPurchaseResult.FinishPurchase()
    {
        finished = true;
    }

    [Fact]
    public void HandlerAcceptsOnlyTheTestSkuAndFinishesThePurchase()
    {
        var handler = new GoogleMobileAdsDemoHandler();
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("android.test.canceled"));
        handler.OnInAppPurchaseFinished(this);
        Assert.True(finished);
        Assert.Equal("Purchase Succeeded! Credit user here.", GoogleMobileAdsDemoScript.OutputMessage);
    }
}
