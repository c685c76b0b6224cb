using System.Collections.Generic;

/// <summary>
/// The game's state for the whole session, as a new player holds it. Start fills it from the save.
/// </summary>
public static class AllManage
{
    /// <summary>
    /// Set only when the process starts, so the offline reward is granted at most once per session.
    /// </summary>
    public static bool isAward = true;//本次启动还未生成离线奖励
    /// <summary>
    /// Likewise, the start ad shows at most once per session.
    /// </summary>
    public static bool isShowStartGG = true;//本次启动还未弹出开始广告
    public static bool isplayMusic = true;//背景音乐开关

    public static int PlayerGold;//玩家金币
    public static int PlayerMaxMinute;//玩家最好成绩
    public static int PlayerModelIsUsing;//正在使用的角色
    /// <summary>
    /// Whole UTC minutes since year 1, about 1.06e9.
    /// </summary>
    public static int TimeValue;//上次退出的总分钟，0为从未保存
    public static int GoldUpSystemLv;//金币加成等级
    public static int goldSystemUpGold;//金币加成升级所需金币
    /// <summary>
    /// For example, 150 pays 1.5 times the base reward.
    /// </summary>
    public static float goldUpValue = 100;//金币加成百分比，100为不加成

    public static Dictionary<string, int> PlyaerBadgeCountList = new Dictionary<string, int>();//徽章名对应拥有数量
    public static int[] RanKing10Array = new int[10];//排行榜前十成绩
    public static string[] RankingStringMsgArrat = new string[10];//排行榜前十信息
    public static List<int> lVInfoList = new List<int>();
    public static List<int> speedInfoList = new List<int>();
    public static List<int> showSpeedInfoList = new List<int>();
    public static List<int> upGoldInfoList = new List<int>();
}
