/*
 * Runs StartManage through StartScene.Load under xUnit, one fresh session per test. The
 * constructor resets AllManage's statics, points Application.persistentDataPath at a new temporary
 * folder and captures standard output. Saved writes a Json.json there before Load to act as a
 * returning player, and tests without it take the new-player path. Button handlers are sent by
 * name with SendMessage, and delayed ones are awaited through IsInvoking. The Android ad calls and
 * scene loads are printed by the stubs and checked in the captured text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class StartManageTests
{
    private readonly StringWriter output = new StringWriter();//标准输出，安卓广告调用打印在这里

    public StartManageTests()//每个测试：新的会话，空的存档目录
    {
        NewSession();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Only standard output is captured; Debug.LogError writes to standard error, so a missing
        // SendMessage receiver does not show up in this text.
        Console.SetOut(output);
    }

    private static unsafe void NewSession()//AllManage回到默认值，再运行它的类型初始化（反射的Invoke不会再次运行它）
    {
        // SetValue with null leaves the int, bool and float fields at 0 or false, and the
        // reference fields at null, until the initializer below sets their declared values again.
        foreach (FieldInfo field in typeof(AllManage).GetFields())
        {
            field.SetValue(null, null);
        }
        ((delegate*<void>)typeof(AllManage).TypeInitializer.MethodHandle.GetFunctionPointer())();
    }

    private static int Stamp()//与StartManage相同的当前总分钟
    {
        // Whole minutes since the DateTime epoch; at present this is about 1.06e9, so it still
        // fits in an int, whose maximum is about 2.15e9.
        return (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute);
    }

    private static void Saved(int minutesAgo, float goldUpValue)//写入若干分钟前退出的存档
    {
        // Only these fields are given; the lists and ranking arrays are left at their defaults in
        // the JSON, and the badge dictionary is empty.
        Save save = new Save { SaveTimeValue = Stamp() - minutesAgo, SavegoldUpValue = goldUpValue, SavePlyaerGoldCount = 500, SavePlyaerBadgeCountList = new Dictionary<string, int>() };
        File.WriteAllText(Application.persistentDataPath + "/Json.json", JsonMapper.ToJson(save));
    }

    [Fact]
    public void NewPlayerGetsTheFirstPlayAward()
    {
        int before = Stamp();
        StartManage manage = StartScene.Load();
        Assert.True(manage.awardPanel.activeSelf);
        Assert.Contains("初次见面", manage.awardMessage.text);
        Assert.Equal("200金币", manage.awardGoldCountText.text);
        Assert.Equal(200, manage.awardGoldCount);
        // The new player's time stamp must fall between the minutes taken just before and just
        // after Load.
        Assert.InRange(AllManage.TimeValue, before, Stamp());
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(0, AllManage.PlyaerBadgeCountList["Badge" + i]);
        }
        Assert.Contains(".bannerAd(", output.ToString());
    }

    [Fact]
    public void ReturningPlayerGetsTheOfflineReward()
    {
        Saved(100, 150f);
        StartManage manage = StartScene.Load();
        Assert.Equal(500, AllManage.PlayerGold);
        Assert.True(manage.awardPanel.activeSelf);
        Assert.Contains("欢迎回来", manage.awardMessage.text);
        Assert.InRange(manage.awardGoldCount, 30, 43);
        Assert.Equal(manage.awardGoldCount + "金币", manage.awardGoldCountText.text);
    }

    [Fact]
    public void StartGameOpensTheMazeAndShowsTheStartAdOnce()
    {
        StartManage manage = StartScene.Load();
        Stopwatch watch = Stopwatch.StartNew();
        manage.gameObject.SendMessage("OnShowDorrAnimation");
        Assert.True(manage.dorrPanel.activeSelf);
        Assert.True(manage.IsInvoking("ShowStartGGao"));
        // Waits up to 5 s for the pending Invoke to finish; the elapsed-time check then shows the
        // ad came after about 2 s and not at once.
        SpinWait.SpinUntil(() => !manage.IsInvoking(), 5000);
        Assert.InRange(watch.Elapsed.TotalSeconds, 1.9, 5);//约2秒后弹出
        Assert.Contains(".ShowGG(", output.ToString());
        // A second press must reopen the panel but schedule nothing, so the start ad is shown once
        // per session.
        manage.gameObject.SendMessage("OnShowDorrAnimation");
        Assert.True(manage.dorrPanel.activeSelf);
        Assert.False(manage.IsInvoking());
    }

    [Fact]
    public void QuitPanelOpensAndCloses()
    {
        StartManage manage = StartScene.Load();
        manage.gameObject.SendMessage("OnQuitGameButton");
        Assert.True(manage.quitPanel.activeSelf);
        manage.gameObject.SendMessage("OnQuitColseButton");
        Assert.False(manage.quitPanel.activeSelf);
    }

    [Fact]
    public void QuitSavesAndTheNextEntryReadsItBack()
    {
        StartManage manage = StartScene.Load();
        AllManage.PlayerGold = 321;
        AllManage.PlyaerBadgeCountList["Badge2"] = 7;//存档里有全部五个徽章
        AllManage.TimeValue = 1;//退出时应改为退出时间
        int before = Stamp();
        manage.gameObject.SendMessage("OnQuitButton");
        Assert.Contains(".onDestroye(", output.ToString());
        // Resets only the statics; the Json.json written by OnQuitButton stays in this test's
        // folder, so the next Load must restore the gold, the badge and a fresh time stamp from
        // it.
        NewSession();
        StartScene.Load();
        Assert.Equal(321, AllManage.PlayerGold);
        Assert.Equal(7, AllManage.PlyaerBadgeCountList["Badge2"]);
        Assert.InRange(AllManage.TimeValue, before, Stamp());
    }

    [Fact]
    public void RankingButtonLoadsTheRankingScene()
    {
        StartScene.Load().gameObject.SendMessage("OnStartRanKingButton");
        Assert.Contains("LoadScene 2", output.ToString());
    }

    [Fact]
    public void TakingTheAwardPlaysThePanelsClose()
    {
        StartManage manage = StartScene.Load();
        manage.gameObject.SendMessage("ReceiveAwardButton");
        Assert.True(manage.awardBG.GetComponent<Animator>().GetBool("isPlay"));
    }

    [Theory]
    [InlineData(10, 100f, false, 0, 0)]//30分钟以内没有奖励
    [InlineData(720, 100f, true, 50, 54)]//12小时-1天只随机0-4
    [InlineData(44640, 100f, true, 800, 899)]//31天前退出，必然跨月
    [InlineData(86400, 300f, true, 2000, 2000)]//60天以上固定2000，不加成
    public void OfflineRewardFollowsTheTimeAway(int minutesAgo, float goldUpValue, bool open, int min, int max)
    {
        // Each row moves the save's exit time back by minutesAgo and sets the bonus percentage,
        // then checks whether the panel opens and that the reward falls within min to max
        // inclusive.
        Saved(minutesAgo, goldUpValue);
        StartManage manage = StartScene.Load();
        Assert.Equal(open, manage.awardPanel.activeSelf);
        Assert.InRange(manage.awardGoldCount, min, max);
    }

    [Fact]
    public void SecondEntryGrantsNoRewardAndMusicOffSilencesIt()
    {
        AllManage.isplayMusic = false;
        // Without NewSession in between, the second Load sees the statics the first one left
        // behind.
        StartScene.Load();
        // Moves the stored exit time 100 minutes earlier, the same gap that earns a reward in
        // ReturningPlayerGetsTheOfflineReward, yet the test expects no panel on this second entry.
        AllManage.TimeValue -= 100;//离开足够久也不再奖励
        StartManage manage = StartScene.Load();
        Assert.False(manage.awardPanel.activeSelf);
        // With isplayMusic false, the AudioSource on the manage object is expected to end up
        // disabled.
        Assert.False(manage.GetComponent<AudioSource>().enabled);
    }
}
