/*
 * Checks the HUD, bullet counter, timer, screen placement, localization, FPS, play-time and
 * death-screen scripts by building objects through Scene, advancing simulated time with Scene.Run
 * or Host.Frame, and reading labels, fill amounts and active flags. Scene.Stage gives a running
 * Manager whose child UI scripts the tests reach through its fields. Scene.Log captures log output
 * during a call, so some tests assert on logged text and sent analytics events rather than on
 * visible state.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class UiTests : EngineTest
{
    /// <summary>
    /// Returns only the log lines produced while s seconds of scene time run, so a check for a
    /// repeated entry cannot match an earlier one.
    /// </summary>
    static string Tick(float s) => Scene.Log(() => Scene.Run(s));

    /// <summary>
    /// The Manager is built without filling its fields, then one 0.02-second frame runs its startup
    /// before the caller touches Text_Language.
    /// </summary>
    static Manager TextManager()
    {
        Manager m = Scene.Make<Manager>(fill: false);
        Host.Frame(0.02f);
        return m;
    }

    [Fact]
    public void HudShowsStageStart()
    {
        Manager m = Scene.Stage();
        ui_InGameInfo h = m.sc_Ui_InGameInfo;
        int hp = m.sc_Player.HpMax, b = Stat.GetGunBulletCount(0, 0);
        Assert.Equal(hp + " / " + hp, h.Label_HpAmount.text);
        Assert.Equal(b + " / " + b, h.Label_BulletAmount[1].text);
        Assert.Equal("1", h.Label_StageNum.text);
        Assert.Equal("Easy", h.Label_StageLevel.text);
        Scene.Run(3.8f);
        Assert.True(h.sc_ft_FadeOut.gameObject.activeSelf);
        Scene.Run(0.3f);
        Assert.False(h.sc_ft_FadeOut.gameObject.activeSelf);
        h.SetMagazine(6, 0);
        h.SetMagazine(4, 2);
        // Each magazine image becomes "o" when active and white, "." when active in another
        // colour, and "-" when hidden; only the later SetMagazine(4, 2) call decides the result,
        // giving two of each.
        Assert.Equal("oo..--", string.Concat(h.img_MagazineList.Select(p => !p.gameObject.activeSelf ? "-" : p.color.Equals(Color.white) ? "o" : ".")));
    }

    [Fact]
    public void HudFollowsPlay()
    {
        Manager m = Scene.Stage();
        ui_InGameInfo h = m.sc_Ui_InGameInfo;
        int hp = m.sc_Player.HpMax;
        m.Damage(0, EnumList.DIR.Left);
        // The fill is the fraction of HP left, so with HpMax 10 one hit gives 0.9.
        Assert.Equal((hp - 1f) / hp, h.img_Hp.fillAmount, 4);
        Assert.Equal(hp - 1 + " / " + hp, h.Label_HpAmount.text);
        Assert.True(h.go_BtnAttack_1[5].activeSelf && !h.go_BtnAttack_2[0].activeSelf);
        // Each call swaps which attack button set is shown, so a second call restores the first
        // set.
        h.btn_GunChange(null);
        Assert.True(!h.go_BtnAttack_1[0].activeSelf && h.go_BtnAttack_2[5].activeSelf);
        h.btn_GunChange(null);
        Assert.True(h.go_BtnAttack_1[0].activeSelf && !h.go_BtnAttack_2[0].activeSelf);
        m.btn_Hammer();
        m.btn_Item();
        Assert.Equal(0f, h.img_HammerAmount.fillAmount + h.img_ItemAmount.fillAmount);
        Scene.Run(0.5f);
        // The hammer gauge is half full after 0.5 seconds and full by 7.5, while the item gauge is
        // still only half full at 7.5 seconds.
        Assert.Equal(0.5f, h.img_HammerAmount.fillAmount, 1);
        Scene.Run(7f);
        Assert.Equal(1f, h.img_HammerAmount.fillAmount, 1);
        Assert.Equal(0.5f, h.img_ItemAmount.fillAmount, 1);
    }

    [Fact]
    public void BulletCountShowsShotAndFollowsShooter()
    {
        Manager m = Scene.Stage();
        ui_IngameBulletCount c = m.sc_BulletCount;
        Assert.False(c.gameObject.activeSelf);
        m.btn_GunAttack(EnumList.DIR.Right);
        // One frame is needed before the labels show the shot count.
        Host.Frame(0.02f);
        int b = Stat.GetGunBulletCount(0, 0);
        Assert.Equal(b - 1 + "", c.Label_CurrentCount.text);
        Assert.Equal(b + "", c.Label_TotalCount.text);
        m.sc_Player.transform.position = new Vector3(3, 0, 0);
        // After 1.8 seconds the counter is still shown above the moved player (x 3, y 1.45); by
        // 2.1 seconds it is hidden.
        Scene.Run(1.8f);
        Assert.True(c.gameObject.activeSelf);
        Assert.Equal(3f, c.sc_FollowText.transform.position.x);
        Assert.Equal(1.45f, c.sc_FollowText.transform.position.y, 3);
        Scene.Run(0.3f);
        Assert.False(c.gameObject.activeSelf);
    }

    [Fact]
    public void BulletCountEmptyShakesBackAndStaysUpAtMost25s()
    {
        Manager m = Scene.Stage();
        ui_IngameBulletCount c = m.sc_BulletCount;
        Vector3 rest = new Vector3(1, 2, 0);
        c.tm_ShakeTarget.localPosition = rest;
        for (int i = 0; i < 3; i++)
            c.BulletCount_Update(m.sc_Player.Tm, 0, 0, 30);
        Host.Frame(0.02f);
        Assert.NotEqual(rest, c.tm_ShakeTarget.localPosition);
        Scene.Run(0.4f);
        // Within 0.4 seconds the shake ends and the target is back at exactly its rest position.
        Assert.Equal(rest, c.tm_ShakeTarget.localPosition);
        Scene.Run(1.9f);
        Assert.True(c.gameObject.activeSelf);
        Scene.Run(0.3f);
        // Counting the first frame, the counter is still up at about 2.32 seconds and gone by
        // 2.62.
        Assert.False(c.gameObject.activeSelf);
    }

    [Fact]
    public void GunLoadGaugeDrainsOverLoadTime()
    {
        Manager m = Scene.Stage();
        ui_IngameBulletCount c = m.sc_BulletCount;
        // With a load time of 2 seconds the gauge is at 0.5 after 1 second and empty by 2.1.
        c.Bullet_GunLoad(m.sc_Player.Tm, 0, 5, 30, 2);
        Scene.Run(1f);
        Assert.Equal(0.5f, c.img_GunLoadAmount.fillAmount, 1);
        Scene.Run(1.1f);
        Assert.Equal(0f, c.img_GunLoadAmount.fillAmount, 1);
    }

    [Fact]
    public void TimerCountsDownAndHides()
    {
        ui_IngameTimer t = Scene.Make<ui_IngameTimer>();
        // OnStart shows the starting number at once and logs the count sound; each further second
        // logs it again and lowers the number by one.
        Assert.Contains("play ui_Count", Scene.Log(() => t.OnStart(3)));
        Assert.Equal("3", t.Label_Time.text);
        Assert.Contains("play ui_Count", Tick(1f));
        Assert.Equal("2", t.Label_Time.text);
        Assert.Contains("play ui_Count", Tick(1f));
        Assert.Equal("1", t.Label_Time.text);
        Assert.True(t.gameObject.activeSelf);
        Scene.Run(1f);
        // One second after "1" the timer object is switched off.
        Assert.False(t.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1920, 0f, 0f)]
    [InlineData(2400, 0f, 48f)]
    [InlineData(2400, 1f, 2352f)]
    public void NguiPosPlacesAtScreenPoint(int w, float px, float sx)
    {
        Screen.width = w;
        Camera cam = Scene.Make<Camera>(5, 2);
        ui_NguiPos p = Scene.Make<ui_NguiPos>(setup: c => { c.Cam = cam; c.Pos = new Vector2(px, 0.25f); });
        Host.Frame(0.02f);
        // The expected screen points mirror each other on a 2400-wide screen (48 and 2352 add up
        // to 2400), and at 1920 wide the left edge is x 0.
        Vector3 want = cam.ScreenToWorldPoint(new Vector3(sx, 270, 0));
        Assert.Equal(want.x, p.transform.position.x, 3);
        Assert.Equal(want.y, p.transform.position.y, 3);
    }

    [Theory]
    [InlineData(2400, 1f, 0.8f)]
    [InlineData(1440, 1.2f, 1.2f)]
    public void NguiPosScalesToLockedRatioCapped(int w, float limit, float scale)
    {
        Screen.width = w;
        ui_NguiPos p = Scene.Make<ui_NguiPos>(setup: c => { c.ScreenSizeActive = true; c.LimitSizeUp = limit; });
        // The expected values fit a scale of 1920 divided by the width, limited by LimitSizeUp:
        // 1920/2400 = 0.8 is under 1, while 1920/1440 is about 1.33 and is cut to 1.2.
        Assert.Equal(scale, p.transform.localScale.x, 3);
    }

    [Fact]
    public void NguiPosWithoutCameraLogsAndStays()
    {
        ui_NguiPos p = Scene.Make<ui_NguiPos>(3, 4, fill: false);
        // Without a camera the script logs its error on the first frame and leaves the object
        // where it was made.
        Assert.Contains("ui_NguiPos Cam Null", Scene.Log(() => Host.Frame(0.02f)));
        Assert.Equal(new Vector3(3, 4, 0), p.transform.position);
    }

    [Fact]
    public void NguiScreenScaleFollowsAspect()
    {
        ui_NguiScreenScale s = Scene.Make<ui_NguiScreenScale>(setup: c => c.Scale = new Vector2(3, 2));
        Host.Frame(0.02f);
        // Only y follows the aspect: 2 × 1080 / 1920 = 1.125, while x becomes 1 whatever Scale.x
        // holds.
        Assert.Equal(new Vector3(1, 1080f / 1920 * 2, 1), s.transform.localScale);
    }

    [Fact]
    public void LocalizedLabelReadsManagerLanguage()
    {
        Manager m = Scene.Make<Manager>(fill: false);
        ui_NguiText_Localization t = Scene.Make<ui_NguiText_Localization>(setup: c => { c.gameObject.AddComponent<UILabel>(); c.TextNum = 5; });
        UILabel l = t.GetComponent<UILabel>();
        Assert.Equal("Easy", l.text);
        m.Text_LanguageNum = 1;
        // Changing Text_LanguageNum alone does not change the label; LanguageUpdate has to be
        // called.
        t.LanguageUpdate();
        Assert.Equal("쉬움", l.text);
    }

    [Theory]
    [InlineData(SystemLanguage.Korean, "안녕")]
    [InlineData(SystemLanguage.Japanese, "old")]
    public void LoadTextPicksSystemLanguage(SystemLanguage lang, string want)
    {
        Application.systemLanguage = lang;
        UILabel l = Scene.Make<ui_NguiText_Localization>(setup: c => {
            c.gameObject.AddComponent<UILabel>().text = "old";
            c.Type = ui_NguiText_Localization.TYPE.LoadText;
            c.LanguageList.AddRange(new[] { SystemLanguage.English, SystemLanguage.Korean });
            c.TextList.AddRange(new[] { "Hi", "안녕" });
        }).GetComponent<UILabel>();
        // A system language missing from LanguageList leaves the label's existing text unchanged.
        Assert.Equal(want, l.text);
    }

    [Fact]
    public void LocalizationTextNumberBounds()
    {
        TextManager().Text_Language.DataList[0].English = "row0";
        // Text numbers -3 and 1 both read row 0, 8 still gives text, and 9 gives an empty string.
        Assert.Equal("row0", ui_NguiText_Localization.GetLocalizationText(-3, 0));
        Assert.Equal("row0", ui_NguiText_Localization.GetLocalizationText(1, 0));
        Assert.Equal("Hell", ui_NguiText_Localization.GetLocalizationText(8, 0));
        Assert.Equal(string.Empty, ui_NguiText_Localization.GetLocalizationText(9, 0));
    }

    [Fact]
    public void FpsReadsFrameRate()
    {
        Etc_Fps f = Scene.Make<Etc_Fps>();
        Scene.Run(3f);
        // Three seconds of run time must report 50 or 51 frames per second.
        Assert.InRange(int.Parse(f.Label_Fps.text), 50, 51);
    }

    [Fact]
    public void TestLabelShowsPlayTimeRoundedUp()
    {
        Scene.Stage();
        TestLabel t = Scene.Make<TestLabel>();
        Scene.Run(1.5f);
        // 1.5 seconds of play is shown as 2, so the label rounds up.
        Assert.Equal("2", t.Label_PlayTime.text);
    }

    [Fact]
    public void YouDieRevealsThenGoesToMenu()
    {
        Manager m = Scene.Stage();
        YouDie d = m.sc_YouDie;
        d.Show();
        Scene.Run(1.4f);
        Assert.False(d.go_Win.activeSelf);
        Assert.True(m.isGamePlay());
        Scene.Run(0.2f);
        Assert.True(d.go_Win.activeSelf);
        Assert.False(m.isGamePlay());
        // Between 1.4 and 1.6 seconds the window appears, play stops and time scale drops to 0.1.
        Assert.Equal(0.1f, Time.timeScale);
        Scene.Run(1.3f);
        Assert.False(d.go_btn_GoMenu.activeSelf);
        Scene.Run(0.2f);
        // The menu button appears between 2.9 and 3.1 seconds of total run time.
        Assert.True(d.go_btn_GoMenu.activeSelf);
        d.btn_GoMenu();
        // Going to the menu resets time scale to 1 and loads the Menu scene.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false, "LogEvent Die_Lv_Crack Level_=2 Stage=7")]
    [InlineData(true, "SetUserProperty Login_Die=7|SetUserProperty Login_Die_Lv2=7|LogEvent Die_Lv_GoogleLogin Level_=2 Stage=7")]
    public void YouDieReportsDeath(bool login, string sent)
    {
        Manager m = Scene.Stage();
        m.StageLv = 2;
        m.CurrentStageNum = 7;
        PlatformManager.Instance.SetLogin(login);
        m.sc_YouDie.Show();
        // Sent calls are joined with "|" and have their prefix removed; when logged in, two user
        // properties are set before the event.
        Assert.Equal(sent, string.Join("|", FirebaseAnalytics.Sent).Replace("FirebaseAnalytics.", ""));
    }

    [Fact]
    public void ColorVariationPicksVariantKeepsBase()
    {
        Material orig = new Material(null), a = new Material(null), b = new Material(null);
        ColorVariation v = Scene.Make<ColorVariation>(setup: c => { c.sc_Renderer.sharedMaterial = orig; c.MtlList = new[] { a, b }; });
        Assert.Contains(v.sc_Renderer.sharedMaterial, v.MtlList);
        v.gameObject.SetActive(false);
        v.gameObject.SetActive(true);
        Assert.Contains(v.sc_Renderer.sharedMaterial, v.MtlList);
        // Each time the object is enabled a material from MtlList is used, while GetBaseMtl still
        // returns the material set before the first enable.
        Assert.Same(orig, v.GetBaseMtl());
    }
}
