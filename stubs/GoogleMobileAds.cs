// Stand-in for the Google Mobile Ads SDK's purchase types and the output of its demo script, as
// GoogleMobileAdsDemoHandler uses them. The SDK hands the handler a result; nothing here completes
// a purchase.
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        string AndroidPublicKey { get; }

        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }

    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
    }
}

public class GoogleMobileAdsDemoScript
{
    public static string OutputMessage;
}
