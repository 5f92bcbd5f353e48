/*
 * Checks startup through the GameTest helpers: after launch the Home screen shows and the service
 * init calls are recorded in Calls, while one module stays unconstructed until a message sent with
 * Do switches it on.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartInitialisesServicesAndGdtWaitsForTheSwitch()
    {
        Assert.True(Shown("Home"));
        Assert.Contains("com.tjanalyze.Main.init(xiaomi, YOUR_UMENG_APPKEY, YOUR_TALKINGDATA_APP_ID, YOUR_REYUN_KEY)", Calls);
        Assert.Contains("com.location.Main.init(YOUR_APP_KEY)", Calls);
        Assert.Contains("com.umeng.share.Main.init(YOUR_UMENG_APPKEY, YOUR_WEIXIN_APP_ID, YOUR_WEIXIN_SECRET, YOUR_QQ_APP_ID, YOUR_QQ_SECRET, YOUR_SINA_APP_KEY, YOUR_SINA_SECRET)", Calls);
        Assert.Contains("com.xiaomi.ad.Main.init(YOUR_XIAOMI_APP_ID)", Calls);
        Assert.Contains("com.xiaomi.pay.Main.init(YOUR_XIAOMI_APP_ID, YOUR_XIAOMI_APP_KEY)", Calls);
        // Even construction must be absent before the switch.
        Assert.DoesNotContain("new com.gdt.dynamic.Main()", Calls);

        // This message triggers the deferred init asserted next.
        Do("send TJSDK OnADLocCallBack on");

        Assert.Contains("com.gdt.dynamic.Main.init(YOUR_GDT_APP_ID)", Calls);
    }
}
