using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 支付基类. A subclass makes the Java billing object, which answers every pay through
    /// TJSDK.OnPayResult; only "success" counts as paid.
    /// </summary>
    public abstract class PayBase : TJLogger
    {
        protected AndroidJavaObject jo;
        protected Action<bool> payCallBack;

        public abstract void Init(params string[] key);

        public abstract void Pay(string moneyAmount, string productName, string productDesc, Action<bool> callBack);

        public abstract void OnExitGame();

        /// <summary>
        /// The pending callback is cleared before it runs, so it may start another payment.
        /// </summary>
        public void OnPayResult(string result)
        {
            TJLog("支付回调：" + result);
            if (payCallBack != null)
            {
                Action<bool> callBack = payCallBack;
                payCallBack = null;
                callBack(result == "success");
            }
        }
    }
}
