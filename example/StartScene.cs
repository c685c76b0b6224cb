// The engine's part for the start-menu scene: builds the scene as it holds it, sends Awake and Start,
// then sends each button handler named on the command line, as the buttons' OnClick does.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class StartScene
{
    /// <summary>
    /// Fills every field StartManage reads before sending Awake and Start, so both run against a
    /// complete scene; the AudioSource sits on the same object, where GetComponent finds it.
    /// </summary>
    public static StartManage Load()//搭建开始场景并启动
    {
        GameObject manageObj = new GameObject("StartManage");
        manageObj.AddComponent<AudioSource>();//背景音乐
        StartManage manage = manageObj.AddComponent<StartManage>();
        manage.dorrPanel = ClosedPanel("dorrPanel");
        manage.quitPanel = ClosedPanel("quitPanel");
        manage.awardPanel = ClosedPanel("awardPanel");
        manage.awardBG = new GameObject("awardBG");
        manage.awardBG.AddComponent<Animator>();
        manage.awardGoldCountText = new GameObject("awardGoldCountText").AddComponent<Text>();
        manage.awardMessage = new GameObject("awardMessage").AddComponent<Text>();
        manageObj.SendMessage("Awake");
        manageObj.SendMessage("Start");
        return manage;
    }

    /// <summary>
    /// Panels start inactive, so Show lists one as open only after a handler has called
    /// SetActive(true) on it.
    /// </summary>
    private static GameObject ClosedPanel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    public static void Main(string[] args)
    {
        StartManage manage = Load();
        Show("Start", manage);
        foreach (string button in args)
        {
            // A name that no StartManage method has is only logged to standard error by
            // SendMessage, and the loop goes on to the next argument.
            manage.gameObject.SendMessage(button);//按钮点击
            Show(button, manage);
            // Show prints before this wait, so the effects of a delayed Invoke appear only in the
            // next step's line; the loop polls every 100 ms until nothing is pending.
            while (manage.IsInvoking())//等待延时调用完成
            {
                Thread.Sleep(100);
            }
        }
    }

    private static void Show(string step, StartManage manage)//打印画面
    {
        GameObject[] panels = { manage.dorrPanel, manage.quitPanel, manage.awardPanel };
        string open = string.Join(",", panels.Where(p => p.activeSelf).Select(p => p.name));
        // GetBool gives false until something sets isPlay.
        Console.WriteLine("[" + step + "] open: " + open + " | " + manage.awardMessage.text + " | " + manage.awardGoldCountText.text
            + " | isPlay: " + manage.awardBG.GetComponent<Animator>().GetBool("isPlay"));
    }
}
