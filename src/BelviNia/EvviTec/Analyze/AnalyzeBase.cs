using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
    /// <summary>
    /// 统计基类: holds the Java analytics object of a subclass.
    /// </summary>
    public class AnalyzeBase : TJLogger
    {
        protected AndroidJavaObject jo;
    }
}
