using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Sample in app purchase script - see https://developers.google.com/admob/android/app-monetization for
/// more information about this SDK extra setting.
/// </summary>
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// A helper string for purchase validation in this demo script. Normally, your app would
    /// maintain a server list of valid SKU's
    /// </summary>
    private readonly string[] validSkus = { "android.test.purchased" };

    public string AndroidPublicKey
    {
        get
        {
            // Returns null, so no public key is supplied for this handler.
            return null;
        }
    }

    // Always validate a purchase using a trusted_server before completion
    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    /// <summary>
    /// Exact, case-sensitive match against validSkus; a null or unlisted sku returns false.
    /// </summary>
    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in this.validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }
}
