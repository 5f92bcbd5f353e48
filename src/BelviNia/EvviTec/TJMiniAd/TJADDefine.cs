/*
 * Enumerations naming ad kinds, link targets and display styles for mini ads.
 */
namespace BelviNia.EvviTec.TJMiniAd
{
    public enum ADTYPE
    {
        icon,
        insert
    };

    public enum URLTYPE
    {
        app,
        h5
    };

    public enum SHOWSTYLE
    {
        icon,
        floating
    }
}
