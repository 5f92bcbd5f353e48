namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// Cross-promotion provider. TJSDKBase.OnRecieveLog looks it up by type; InitAds never adds one.
    /// </summary>
    public class TjapAds : AdsBase {
    }
}
