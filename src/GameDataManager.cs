using UnityEngine;

/// <summary>
/// Names of the balls, backgrounds and level titles, and the skills of the balls.
/// </summary>
public class GameDataManager : MonoBehaviour
{
	public static string[] BallName =
	{
		"篮球", "红蓝球", "黄色球", "保龄球", "蓝色球", "灰色球", "蓝色糖果", "纯净球", "闪亮球", "编织球",
		"绿色球", "红色糖果", "枫叶球", "十字球", "芝加哥球", "休斯敦球", "星条球", "雄鹰球", "棒球", "面包球",
		"明尼苏达球", "孟菲斯球", "太阳球", "橄榄球", "绿色糖果", "太极球", "沙滩球", "京剧脸谱", "经典赛球", "冠军球",
		"联赛球", "足球", "红叶球", "排球", "欧洲杯球", "网球", "仙子球", "第一名", "福球"
	};

	public static string[] SceneName = { "城市", "海滩", "体育馆", "夜晚", "宇宙" };

	public static string[] Title = { "新手", "业余球员", "职业球员", "全明星", "传奇" };

	/// <summary>
	/// The balls that the match screen offers after a failure have skills; the others have none.
	/// </summary>
	public static GameManager.BallSkill Skill(int id)
	{
		switch (id)
		{
			case 14: return GameManager.BallSkill.DoubleScore;
			case 17: return GameManager.BallSkill.AddTime;
			case 18: return GameManager.BallSkill.Resurrection;
			case 19: return GameManager.BallSkill.Heavy;
			case 20: return GameManager.BallSkill.Smaller;
			default: return GameManager.BallSkill.None;
		}
	}

	static string[] SkillText = { "", "时间增加", "双倍积分", "三倍积分", "继续战斗", "地心引力", "球体变小", "双倍金币", "三倍金币" };

	public static string BallSkill(int id)
	{
		return LanguageManager.Translate(SkillText[(int)Skill(id)]);
	}
}
