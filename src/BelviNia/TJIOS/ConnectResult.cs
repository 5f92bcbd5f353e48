/*
 * Two-valued outcome, success or failure, of a connection attempt.
 */
namespace BelviNia.TJIOS
{
    public enum ConnectResult
    {
        SUCCESS,
        FAIL
    }
}
