using UnityEngine;

namespace BelviNia.TJIOS
{
    /// <summary>
    /// Web view component; only named by TJSDKBase.ReadConfig.
    /// </summary>
    public class TJWebView : MonoBehaviour
    {
    }
}
