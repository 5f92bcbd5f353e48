/*
 * Picks the display language once and turns Chinese UI texts into English through a fixed table. A
 * text with no table entry comes back unchanged, and so does every text while Chinese is chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using BelviNia.EvviTec.Tools;

/// <summary>
/// 0 Chinese, 1 English. The texts are written in Chinese and looked up here for English.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// -1 means the language has not been read yet. The first read of LanguageID replaces it with 0
	/// or 1, and that value is kept for the rest of the run.
	/// </summary>
	static int languageID = -1;

	/// <summary>
	/// Read once from the device: "2" (neither simplified nor traditional Chinese) gives English.
	/// </summary>
	public static int LanguageID
	{
		get
		{
			if (languageID == -1)
				languageID = TJTools.Instance.GetLanguage() == "2" ? 1 : 0;
			return languageID;
		}
	}

	/// <summary>
	/// Keys with {0} are unformatted patterns, so a text must be translated before string.Format
	/// fills it; "还剩{0}金币" becomes "{0} Gold Left", but an already formatted string misses the
	/// table.
	/// </summary>
	static Dictionary<string, string> English = new Dictionary<string, string>
	{
		{ "免费礼品", "Free Gift" },
		{ "赢得一只新球", "Win a New Ball" },
		{ "还剩{0}金币", "{0} Gold Left" },
		{ "解锁全部篮球皮肤+2000金币+去除广告", "All Ball Skins + 2000 Gold + No Ads" },
		{ "解锁全部篮球皮肤+2000金币", "All Ball Skins + 2000 Gold" },
		{ "达到{0}等级解锁", "Reach {0} to Unlock" },
		{ "火！", "Fire! " },
		{ "游戏得分：", "Score: " },
		{ "总投中数：", "Baskets: " },
		{ "最高连中：", "Best Streak: " },
		{ "擦板球：", "Bank Shots: " },
		{ "空心球：", "Swishes: " },
		{ "高弧度球：", "High Arcs: " },
		{ "压哨球：", "Buzzer Beaters: " },
		{ "当前进度：", "Progress: " },
		{ "新纪录！", "New Record!" },
		{ "时间增加", "More Time" },
		{ "双倍积分", "Double Score" },
		{ "三倍积分", "Triple Score" },
		{ "继续战斗", "Fight On" },
		{ "地心引力", "Gravity" },
		{ "球体变小", "Smaller Ball" },
		{ "双倍金币", "Double Gold" },
		{ "三倍金币", "Triple Gold" },
		{ "闯关成功", "Level Cleared" },
		{ "闯关失败", "Level Failed" },
		{ "使用{0}，过关更简单！", "Use {0} to clear it more easily!" },
		{ "选择", "Select" },
		{ "收集{0}颗篮球解锁", "Collect {0} Balls to Unlock" },
	};

	public static string Translate(string text)
	{
		// A missing key falls back to the input, so a text absent from the table stays Chinese
		// even in English mode.
		if (LanguageID == 0 || !English.ContainsKey(text))
			return text;
		return English[text];
	}
}
