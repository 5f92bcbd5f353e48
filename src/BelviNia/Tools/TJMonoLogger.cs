using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// TJLogger for components: logs prefixed with the name of the concrete class.
    /// </summary>
    public class TJMonoLogger : MonoBehaviour
    {
        protected void TJLog(object msg)
        {
            Debug.Log("[" + GetType().Name + "] " + msg);
        }

        protected void TJLogError(object msg)
        {
            Debug.LogError("[" + GetType().Name + "] " + msg);
        }
    }
}
