/*
 * Runs the start screen. On Start it restores the saved game into the static AllManage fields, may
 * show a one-time offline gold reward, applies the music switch, seeds the five badge counters and
 * asks the Android activity for a banner ad. The button handlers each spawn a short click sound,
 * then open or close panels, load the ranking scene or quit. Quitting stamps the current minute
 * into AllManage.TimeValue and writes everything to Json.json, so the next launch can measure how
 * long the player was away.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.IO;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Works with the static AllManage fields: LoadJson and SetSaveData fill them, OffLineGold reads
/// them, and SaveData and SaveJson write them back.
/// </summary>
public class StartManage : MonoBehaviour
{
    public GameObject dorrPanel;//迷宫面板
    private GameObject buttonAudio;//点击音效

    /// <summary>
    /// Set in Awake, before any Start runs, so other scripts can reach this instance from their own
    /// Start.
    /// </summary>
    public static StartManage _instantoin;//本身
    public GameObject quitPanel;//退出面板

    public GameObject awardPanel;//离线奖励面板
    public GameObject awardBG;//离线奖励面板BG
    public Text awardGoldCountText;//离线奖励面板金币
    public int awardGoldCount;//奖励的金币
    public Text awardMessage;//奖励面板提示消息

    private Animator atr;//获取奖励面板animation

    private void Awake()
    {
        _instantoin = this;//赋值给本身
    }
    // Use this for initialization
    void Start()
    {
        // Must run before OffLineGold, because the reward reads the loaded TimeValue and
        // goldUpValue. With no save file, OffLineGold sees whatever values AllManage starts with.
        LoadJson();//读取数据
        OffLineGold();//检测离线金币并生成离线奖励

        // Assigned after OffLineGold has already opened the reward panel, and read only when the
        // player presses ReceiveAwardButton.
        atr = awardBG.GetComponent<Animator>();//赋值离线面板Animation
        if (AllManage.isplayMusic)//判断背景音乐开关
        {
            gameObject.transform.GetComponent<AudioSource>().enabled = true;//开启背景音乐
        }
        else
        {
            gameObject.transform.GetComponent<AudioSource>().enabled = false;//关闭背景音乐
        }
        // Each button handler instantiates this prefab, so it must exist under Resources with this
        // exact name.
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;//资源里面加载点击音效


        // Adds keys named after the sprites Badge0 to Badge4, each with a count of 0. The Count
        // check stops adding once five entries exist, so a save that already holds all five keeps
        // its counts.
        for (int i = 0; i < 5; i++)//获得初始状态的徽章
        {
            if (AllManage.PlyaerBadgeCountList.Count < 5)
            {
                AllManage.PlyaerBadgeCountList.Add(Resources.Load<Sprite>("Badge/Badge" + i).name, 0);//为游戏的所有徽章设置目前拥有的数量
            }

        }

        SaveData();//生成游戏数据

        // Calls the Android activity's bannerAd method through the Unity player class. This Java
        // interop only works on an Android device.
        using (AndroidJavaClass obj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //获取安卓上下文环境
            using (AndroidJavaObject context = obj.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //传递上下文环境以及相应参数
                context.Call("bannerAd", "显示广告");
            }
        }

        print("进入游戏，显示banner广告");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //开始游戏按钮（显示迷宫界面
    public void OnShowDorrAnimation()
    {
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        // Turning an active panel off before turning it on makes Unity run its components'
        // OnEnable again, so a second press replays the panel's opening.
        if (dorrPanel.activeInHierarchy)
        {
            dorrPanel.SetActive(false);//先关闭之前打开的迷宫界面
        }
        dorrPanel.SetActive(true);//设置迷宫界面

        // isShowStartGG is a static one-shot flag, so the opening-screen ad is scheduled at most
        // once per run. Invoke finds the method by its string name, so renaming ShowStartGGao
        // silently breaks the call.
        if (AllManage.isShowStartGG)
        {
            AllManage.isShowStartGG = false;//修改判断条件。防止下一次再次弹出
            Invoke("ShowStartGGao", 2f);//执行弹出开始界面的广告
        }
    }

    /// <summary>
    /// Runs two seconds after the first start-game press and asks the Android activity's ShowGG
    /// method to show an ad.
    /// </summary>
    public void ShowStartGGao()
    {
        print("启动游戏到主界面弹出开屏广告！！！");
        using (AndroidJavaClass obj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //获取安卓上下文环境
            using (AndroidJavaObject context = obj.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //传递上下文环境以及相应参数
                context.Call("ShowGG", "显示广告");
            }
        }
    }

    #region 退出游戏状态
    //退出游戏按钮
    public void OnQuitGameButton()
    {
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        quitPanel.SetActive(true);//退出游戏面板启动
    }


    //退出游戏面板关闭按钮
    public void OnQuitColseButton()
    {
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        quitPanel.SetActive(false);//退出游戏面板关闭
    }
    //退出游戏面板确定按钮
    public void OnQuitButton()
    {
        // The same minute stamp as OffLineGold. It is taken before SaveJson so the saved file
        // carries the quit time.
        AllManage.TimeValue = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute);//退出游戏去当前时间计算总分钟
        // The sound object is destroyed after one second, on the same pattern as the other
        // buttons.
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        // Saving happens before the Android call, so the data is on disk even if that call throws.
        SaveJson();//保存数据
        #region OPPO广告

        // A failure here is caught and only logged, so the quit button never throws back into the
        // UI.
        try
        {
            using (AndroidJavaClass obj = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                //获取安卓上下文环境
                using (AndroidJavaObject context = obj.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //传递上下文环境以及相应参数
                    context.Call("onDestroye");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        #endregion
    }



    /// <summary>
    /// Takes a snapshot of every persisted AllManage field. SetSaveData must assign the same fields
    /// in reverse, so a new persisted value needs a line in both methods.
    /// </summary>
    private Save SaveData()//生成保存数据
    {
        return new Save
        {
            SavePlyaerGoldCount = AllManage.PlayerGold,
            SavePlayerMaxDistance = AllManage.PlayerMaxMinute,
            SavePlyaerBadgeCountList = AllManage.PlyaerBadgeCountList,
            SavePlayerModelIsUsing = AllManage.PlayerModelIsUsing,
            SaveRanKing10Array = AllManage.RanKing10Array,
            SaveRankingStringMsgArrat = AllManage.RankingStringMsgArrat,
            SavelVInfoList = AllManage.lVInfoList,
            SavespeedInfoList = AllManage.speedInfoList,
            SaveshowSpeedInfoList = AllManage.showSpeedInfoList,
            SaveupGoldInfoList = AllManage.upGoldInfoList,
            SaveTimeValue = AllManage.TimeValue,
            SaveGoldUpSystemLv = AllManage.GoldUpSystemLv,
            SavegoldUpValue = AllManage.goldUpValue,
            SavegoldSystemUpGold = AllManage.goldSystemUpGold
        };
    }
    public void SaveJson()//保存数据Json
    {
        Save save = SaveData();
        // The same file name LoadJson reads. The StreamWriter replaces any earlier contents, so
        // only the latest save is kept.
        string path = Application.persistentDataPath + "/Json.json";
        string json = JsonMapper.ToJson(save);
        StreamWriter sw = new StreamWriter(path);
        sw.Write(json);
        sw.Close();
    }

    private void LoadJson()//读取数据
    {
        string path = Application.persistentDataPath + "/Json.json";
        // A missing file is the only case handled. Unreadable JSON would throw from ToObject and
        // stop the rest of Start.
        if (File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            string str = sr.ReadToEnd();
            sr.Close();
            Save save = JsonMapper.ToObject<Save>(str);
            SetSaveData(save);
        }
        else
        {
            return;
        }
    }
    #endregion

    #region 跳转排行榜
    public void OnStartRanKingButton()
    {
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        // Loads the scene by its build index, so it depends on the order of scenes in the build
        // settings.
        SceneManager.LoadScene(2);//进入排行榜界面
    }
    #endregion

    //读取数据
    private void SetSaveData(Save save)
    {
        AllManage.PlayerGold = save.SavePlyaerGoldCount;
        AllManage.PlayerMaxMinute = save.SavePlayerMaxDistance;
        // The lists and arrays are replaced as a whole, so any entries set up before loading are
        // discarded.
        AllManage.PlyaerBadgeCountList = save.SavePlyaerBadgeCountList;
        AllManage.PlayerModelIsUsing = save.SavePlayerModelIsUsing;
        AllManage.RanKing10Array = save.SaveRanKing10Array;
        AllManage.RankingStringMsgArrat = save.SaveRankingStringMsgArrat;
        AllManage.lVInfoList = save.SavelVInfoList;
        AllManage.speedInfoList = save.SavespeedInfoList;
        AllManage.showSpeedInfoList = save.SaveshowSpeedInfoList;
        AllManage.upGoldInfoList = save.SaveupGoldInfoList;
        AllManage.TimeValue = save.SaveTimeValue;
        AllManage.GoldUpSystemLv = save.SaveGoldUpSystemLv;
        AllManage.goldUpValue = save.SavegoldUpValue;
        AllManage.goldSystemUpGold = save.SavegoldSystemUpGold;
    }

    #region 离线奖励
    //计算离线过了多久产生的奖励
    private void OffLineGold()
    {
        // isAward is static, so the reward is offered at most once per run, even when this scene
        // is loaded again.
        if (AllManage.isAward)
        {
            AllManage.isAward = false;//不会生成第二次奖励
            // A zero stamp is treated as the first launch. The reward is a flat 200, and the
            // current minute is stored so later gaps are measured from here.
            if (AllManage.TimeValue == 0)//第一次玩游戏直接赠送200金币
            {
                awardMessage.text = "嗨！初次见面，这是滑雪小伙伴们的一点心意，赶快收下吧！";//奖励面板提示消息
                awardPanel.SetActive(true);//开启奖励面板
                awardGoldCountText.text = 200 + "金币";//奖励面板金币显示200
                awardGoldCount = 200;//奖励的金币为200
                AllManage.TimeValue = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute);//记录当前时间

            }
            else//判断时间节点产生奖励
            {
                awardMessage.text = "嗨！欢迎回来！您不在的这段时间里系统为您增加收益";//奖励面板提示消息
                // Whole minutes of UTC time since 0001-01-01, so the gap holds across months and
                // years.
                int nowValuetime = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute);//获取当前时间
                // The gap is in whole minutes. Each tier pays (base + random) × goldUpValue/100,
                // and goldUpValue is cut to an int before the division. For example, a 90-minute
                // gap with goldUpValue 150 and a roll of 5 gives (20+5)×1.5 = 37.5, truncated to
                // 37. A gap under 30 minutes, or a negative one from a clock set back, matches no
                // tier, so no panel opens and awardGoldCount keeps its old value.
                if (nowValuetime - AllManage.TimeValue >= 30 && nowValuetime - AllManage.TimeValue <= 59)//判断时间节点产生奖励30-59分钟
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    // The integer Random.Range excludes its upper bound, so the roll here is 0 to
                    // 9.
                    int randomtime = UnityEngine.Random.Range(0, 10);//获取随机值
                    awardGoldCountText.text = (int)((10 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((10 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 60 && nowValuetime - AllManage.TimeValue <= 179)//判断时间节点产生奖励1-2小时
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 10);//获取随机值
                    awardGoldCountText.text = (int)((20 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((20 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 180 && nowValuetime - AllManage.TimeValue <= 359)//判断时间节点产生奖励3-5小时
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 10);//获取随机值
                    awardGoldCountText.text = (int)((30 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((30 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 360 && nowValuetime - AllManage.TimeValue <= 719)//判断时间节点产生奖励6-11小时
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 10);//获取随机值
                    awardGoldCountText.text = (int)((40 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((40 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 720 && nowValuetime - AllManage.TimeValue <= 1439)//判断时间节点产生奖励12小时-1天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    // This tier rolls only 0 to 4, unlike the tiers on either side.
                    int randomtime = UnityEngine.Random.Range(0, 5);//获取随机值
                    awardGoldCountText.text = (int)((50 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((50 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 1440 && nowValuetime - AllManage.TimeValue <= 4319)//判断时间节点产生奖励1天-3天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 10);//获取随机值
                    awardGoldCountText.text = (int)((70 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((70 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 4320 && nowValuetime - AllManage.TimeValue <= 12959)//判断时间节点产生奖励3天-9天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    // From this tier on, the roll is 0 to 99, so these rewards vary more.
                    int randomtime = UnityEngine.Random.Range(0, 100);//获取随机值
                    awardGoldCountText.text = (int)((100 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((100 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 12960 && nowValuetime - AllManage.TimeValue <= 21599)//判断时间节点产生奖励9天-15天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 100);//获取随机值
                    awardGoldCountText.text = (int)((300 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((300 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 21600 && nowValuetime - AllManage.TimeValue <= 43199)//判断时间节点产生奖励15天-30天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 100);//获取随机值
                    awardGoldCountText.text = (int)((500 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((500 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 43200 && nowValuetime - AllManage.TimeValue <= 86399)//判断时间节点产生奖励30天-60天
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    int randomtime = UnityEngine.Random.Range(0, 100);//获取随机值
                    awardGoldCountText.text = (int)((800 + randomtime) * ((int)AllManage.goldUpValue / 100f)) + "金币";//奖励面板金币显示
                    awardGoldCount = (int)((800 + randomtime) * ((int)AllManage.goldUpValue / 100f));//赋值金币
                }
                else if (nowValuetime - AllManage.TimeValue >= 86400)//超过60天离线，直接赠送两千金币
                {
                    awardPanel.SetActive(true);//开启奖励面板
                    awardGoldCountText.text = 2000 + "金币";//奖励面板金币显示
                    awardGoldCount = 2000;//赋值金币
                }
            }
        }
    }


    #endregion

    #region 领取奖励
    /// <summary>
    /// Only starts the closing animation through the Animator's isPlay flag. The amount shown stays
    /// in awardGoldCount, and this method does not add it to PlayerGold.
    /// </summary>
    public void ReceiveAwardButton()//领取奖励按钮
    {
        GameObject audio = Instantiate(buttonAudio);
        Destroy(audio, 1);
        atr.SetBool("isPlay", true);//动画效果关闭奖励面板
    }
    #endregion

}
