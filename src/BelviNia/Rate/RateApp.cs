namespace BelviNia.Rate
{
    /// <summary>
    /// The stores a player can rate the game in; TJSDK.RateGame opens the page of one.
    /// </summary>
    public static class RateApp
    {
        public enum Channel
        {
            xiaomi
        }
    }
}
