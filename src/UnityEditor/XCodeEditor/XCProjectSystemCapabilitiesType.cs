/*
 * Xcode system capabilities a project can enable: Apple Pay, push notifications and iCloud.
 */
namespace UnityEditor.XCodeEditor
{
    public enum XCProjectSystemCapabilitiesType
    {
        XCProjectSystemCapabilitiesTypeApplePay,//ApplePay
        XCProjectSystemCapabilitiesTypeApplePush,//Push Notifications
        XCProjectSystemCapabilitiesTypeAppleiCloud,//iCloud
    }
}
