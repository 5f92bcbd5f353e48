using UnityEngine;

namespace BelviNia.TJIOS
{
    /// <summary>
    /// iOS payment component; only named by TJSDKBase.ReadConfig.
    /// </summary>
    public class ApplePay : MonoBehaviour
    {
    }
}
