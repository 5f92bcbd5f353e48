namespace BelviNia.TJIOS
{
    /// <summary>
    /// Extra callback data of the ad calls; callers pass null.
    /// </summary>
    public class CallBackInfo
    {
    }
}
