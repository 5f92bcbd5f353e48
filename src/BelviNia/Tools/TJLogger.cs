using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// Base of the plain SDK classes: logs prefixed with the name of the concrete class.
    /// </summary>
    public class TJLogger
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
