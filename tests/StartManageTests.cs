using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartManageTests
{
    private readonly StringWriter output = new StringWriter();//标准输出，安卓广告调用打印在这里

    public StartManageTests()//每个测试：新的会话，空的存档目录
    {
        typeof(AllManage).TypeInitializer.Invoke(null, null);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(output);
    }

    private static int Stamp()//与StartManage相同的当前总分钟
    {
        return (DateTime.Now.Month * 30 * 24 * 60) + (DateTime.Now.Day * 24 * 60) + (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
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
        Assert.InRange(AllManage.TimeValue, before, Stamp());
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(0, AllManage.PlyaerBadgeCountList["Badge" + i]);
        }
        Assert.Contains(".bannerAd(", output.ToString());
    }
}
