using System.Collections.Generic;

/// <summary>
/// The save record written to Json.json: one field for each AllManage field that is kept.
/// </summary>
public class Save
{
    public int SavePlyaerGoldCount;//玩家金币
    public int SavePlayerMaxDistance;//玩家最好成绩
    public Dictionary<string, int> SavePlyaerBadgeCountList;//徽章数量
    public int SavePlayerModelIsUsing;//正在使用的角色
    public int[] SaveRanKing10Array;//排行榜前十成绩
    public string[] SaveRankingStringMsgArrat;//排行榜前十信息
    public List<int> SavelVInfoList;
    public List<int> SavespeedInfoList;
    public List<int> SaveshowSpeedInfoList;
    public List<int> SaveupGoldInfoList;
    public int SaveTimeValue;//退出时的总分钟
    public int SaveGoldUpSystemLv;//金币加成等级
    public float SavegoldUpValue;//金币加成百分比
    public int SavegoldSystemUpGold;//金币加成升级所需金币
}
