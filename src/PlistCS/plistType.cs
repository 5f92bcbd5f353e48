/*
 * Plist format choice: Auto, Binary or Xml encoding.
 */
namespace PlistCS
{
    public enum plistType
    {
        Auto,
        Binary,
        Xml
    }
}
