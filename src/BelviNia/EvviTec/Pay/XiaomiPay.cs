using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// Billing over com.xiaomi.pay.Main. Results come back as "success" or "fail".
    /// </summary>
    public class XiaomiPay : PayBase
    {
        /// <summary>
        /// key[0] is the app id, key[1] the app key.
        /// </summary>
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.xiaomi.pay.Main");
            jo.Call("setCallBack", new object[] { "TJSDK", "OnPayResult" });
            jo.Call("init", new object[] { key[0], key[1] });
        }

        /// <summary>
        /// The callback is stored before the Java call, since the answer may arrive during it.
        /// </summary>
        public override void Pay(string moneyAmount, string productName, string productDesc, Action<bool> callBack)
        {
            TJLog("小米支付：" + moneyAmount + "，" + productName);
            payCallBack = callBack;
            jo.Call("pay", new object[] { moneyAmount, productName, productDesc });
        }

        /// <summary>
        /// The billing SDK shows its exit dialog and ends the app.
        /// </summary>
        public override void OnExitGame()
        {
            TJLog("退出游戏");
            jo.Call("exit");
        }
    }
}
