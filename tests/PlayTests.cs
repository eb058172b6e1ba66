/*
 * Drives a built stage through button presses, trigger areas and stars, then checks positions, hit
 * points, HUD labels and active flags. Each test builds with Scene.Stage or Scene.Make, then
 * advances time with Host.Frame for one frame or Scene.Run for a run of 0.02-second frames, so
 * every assertion reads the state after those frames. Buttons are pressed and released by sending
 * "OnPress" with true or false, with no frame needed between the send and the check unless a Run
 * or Frame call is shown.
 */
using UnityEngine;
using Xunit;
using static EnumList;

public class PlayTests : EngineTest
{
    /// <summary>
    /// Type is set in the setup callback, which Scene.Make runs while the object is still inactive,
    /// so the button already has its type when it is switched on.
    /// </summary>
    static Ctl_Button Btn(BTNLIST t) => Scene.Make<Ctl_Button>(setup: c => c.Type = t);
    static Vector3 Pos(Component c) => c.transform.position;

    [Fact]
    public void MoveIdleJumpButtons()
    {
        UnitPlayer p = Scene.Stage().sc_Player;
        Ctl_Button move = Btn(BTNLIST.btn_MoveRight);
        // Scene.Run(0.5f) loops while t < 0.49 with t stepping by 0.02, which gives 25 frames.
        // Holding the button across them must carry the player past x 0.5.
        move.SendMessage("OnPress", true);
        Scene.Run(0.5f);
        Assert.True(Pos(p).x > 0.5f);
        // The state is read right after the release with no frame in between, so the switch to
        // "idle" has to happen inside the release itself.
        move.SendMessage("OnPress", false);
        Assert.Equal("idle", p.sc_UnitAnimation.animator.StateName);
        Btn(BTNLIST.btn_Jump).SendMessage("OnPress", true);
        // The rise is checked after 0.3 s and the landing after a further 0.5 s, where y must be
        // back to exactly 0 and the animation back to "idle".
        Scene.Run(0.3f);
        Assert.True(Pos(p).y > 0.5f);
        Scene.Run(0.5f);
        Assert.Equal(0, Pos(p).y);
        Assert.Equal("idle", p.sc_UnitAnimation.animator.StateName);
    }

    /// <summary>
    /// Each row gives the button, the zombie's x and the bullet label slot that should drop to 99.
    /// The right and left attacks face their zombie, the auto-direction button must find a zombie
    /// on the left, and the tutorial gun counts on slot 1.
    /// </summary>
    [Theory]
    [InlineData(BTNLIST.btn_attackR, 2, 0)]
    [InlineData(BTNLIST.btn_attackL, -2, 0)]
    [InlineData(BTNLIST.btn_GunAttack0_AutoDir, -2, 0)]
    [InlineData(BTNLIST.btn_tuto_GunAttack2, 2, 1)]
    public void GunButtons(BTNLIST type, float zombieX, int slot)
    {
        Manager m = Scene.Stage(zombieX);
        Ctl_Button b = Btn(type);
        b.SendMessage("OnPress", true);
        // One 0.02-second frame is enough for the shot to hit and for the counter to fall by one.
        Host.Frame(0.02f);
        Assert.True(m.ZombieList[0].CurrentHp < m.ZombieList[0].HpMax);
        Assert.Equal("99 / 100", m.sc_Ui_InGameInfo.Label_BulletAmount[slot].text);
        b.SendMessage("OnPress", false);
        // Releasing the tutorial gun also closes tutorial page 2 and puts Time.timeScale back to
        // 1.
        if (type == BTNLIST.btn_tuto_GunAttack2)
        {
            Assert.False(m.sc_Tuto.go_TutoList[2].activeSelf);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void HammerItemPrologueButtons()
    {
        // The zombies stand at x 0.5 and x -0.5. The hammer must hurt only the first one, and the
        // one at -0.5 keeps its 10 hp.
        Manager m = Scene.Stage(0.5f, -0.5f);
        Btn(BTNLIST.btn_Hammer).SendMessage("OnPress", true);
        Assert.True(m.ZombieList[0].CurrentHp < 10);
        Assert.Equal(10, m.ZombieList[1].CurrentHp);

        // The hit leaves the player at 71. The item brings the player back to 75 and no higher,
        // and the label shows "75 / 75".
        m.Damage(10, DIR.Left);
        Assert.Equal(71, m.sc_Player.Hp);
        Btn(BTNLIST.btn_Item).SendMessage("OnPress", true);
        Assert.Equal(75, m.sc_Player.Hp);
        Assert.Equal("75 / 75", m.sc_Ui_InGameInfo.Label_HpAmount.text);

        // The prologue button moves from page 0 to page 1.
        Btn(BTNLIST.btn_Prologue).SendMessage("OnPress", true);
        Assert.True(m.go_PrologueList[1].activeSelf);
        Assert.False(m.go_PrologueList[0].activeSelf);
    }

    [Fact]
    public void ZombieShownLaterIsListedOnce()
    {
        Manager m = Scene.Stage();
        UnitZombie z = Scene.Make<UnitZombie>(0.5f);
        z.gameObject.SetActive(false);
        z.gameObject.SetActive(true);
        Assert.Equal(1, m.GetZombieCount());
        Btn(BTNLIST.btn_Hammer).SendMessage("OnPress", true);
        Assert.True(z.CurrentHp < 10);
    }

    [Fact]
    public void CameraZonesStopAndStartFollowing()
    {
        Manager m = Scene.Stage();
        // A Stop area 2 wide at x 0 and a Start area at x 10. With the player at x 5 the camera
        // holds at 0, and once the player reaches the Start area it follows to 10.
        Scene.Area<CameraCtl>(0, 0, 2, 4, c => c.Type = CAMERACTL.Stop);
        Scene.Area<CameraCtl>(10, 0, 2, 4, c => c.Type = CAMERACTL.Start);
        Host.Frame(0.02f);
        m.sc_Player.Tm.position = new Vector3(5, 0, 0);
        Host.Frame(0.02f);
        Assert.Equal(0, m.tm_Camera.position.x);
        m.sc_Player.Tm.position = new Vector3(10, 0, 0);
        Host.Frame(0.02f);
        Assert.Equal(10, m.tm_Camera.position.x);
    }

    [Fact]
    public void DamageCollBoxHitsPlayerOnceAndKillsZombies()
    {
        // Zombies at x 2 and 5, and a 2x2 damage box over the player at the origin. After 0.06 s
        // (3 frames) hp is still 75, and after one more second it is 71, not lower.
        Manager m = Scene.Stage(2, 5);
        Scene.Area<DamageCollBox>(0, 0.5f, 2, 2, c => c.Set(0.1f, 10, 10));
        Scene.Run(0.06f);
        Assert.Equal(75, m.sc_Player.Hp);
        Scene.Run(1f);
        Assert.Equal(71, m.sc_Player.Hp);

        // This second box spans x 1 to 3 and targets zombies only. One frame switches off the
        // zombie at 2 and leaves the one at 5 at full hp.
        Scene.Area<DamageCollBox>(2, 0.5f, 2, 2, c => { c.TargetType = UNITTYPE.Zombie; c.Set(0, 0, 0); });
        Host.Frame(0.02f);
        Assert.False(m.ZombieList[0].gameObject.activeSelf);
        Assert.Equal(10, m.ZombieList[1].CurrentHp);
    }

    [Fact]
    public void DeathCollBoxKillsUntilItsTime()
    {
        // Zombies at x 2, 6 and 8. Arming the box for 0.5 s kills the zombie already inside on the
        // next frame and one moved in 0.1 s later. After a further 0.5 s the box is disabled, and
        // a zombie moved in then keeps its 10 hp.
        Manager m = Scene.Stage(2, 6, 8);
        DeathCollBox box = Scene.Area<DeathCollBox>(2, 0.5f, 2, 2);
        box.OnDeathCollBox(0.5f);
        Host.Frame(0.02f);
        Assert.Equal(0, m.ZombieList[0].CurrentHp);
        m.ZombieList[1].Tm.position = new Vector3(2, 0, 0);
        Scene.Run(0.1f);
        Assert.Equal(0, m.ZombieList[1].CurrentHp);
        Scene.Run(0.5f);
        Assert.False(box.enabled);
        m.ZombieList[2].Tm.position = new Vector3(2, 0, 0);
        Scene.Run(0.1f);
        Assert.Equal(10, m.ZombieList[2].CurrentHp);
    }

    [Fact]
    public void StarIsTakenByThePlayer()
    {
        Manager m = Scene.Stage();
        // The star stays until the player stands on it. The pickup frame plays "GetStar_0", which
        // Scene.Log captures from the console, hides the star and lights HUD star slot 1.
        Star s = Scene.Make<Star>(1, 0.5f, c => c.StarNum = 1);
        Host.Frame(0.02f);
        Assert.True(s.gameObject.activeSelf);
        m.sc_Player.Tm.position = new Vector3(1, 0, 0);
        Assert.Contains("play GetStar_0", Scene.Log(() => Host.Frame(0.02f)));
        Assert.False(s.gameObject.activeSelf);
        Assert.True(m.sc_Ui_InGameInfo.go_img_StarList[1].activeSelf);
    }

    [Fact]
    public void StarShowsEarnedSlot()
    {
        // After AddStar(1) and StageComplete, SetStarNum shows only the go_Star entry that matches
        // its argument and hides the other.
        Manager m = Scene.Stage();
        m.AddStar(1);
        m.StageComplete();
        Star s = Scene.Make<Star>(3, 0);
        s.SetStarNum(1);
        Assert.True(s.go_Star[1].activeSelf);
        Assert.False(s.go_Star[0].activeSelf);
        s.SetStarNum(0);
        Assert.True(s.go_Star[0].activeSelf);
        Assert.False(s.go_Star[1].activeSelf);
    }

    [Fact]
    public void StarFollowsNamedZombieAndIsAwardedAtItsDeath()
    {
        // A child named "Bip001 Neck" is placed 1.5 above the zombie. OnFollow(2, ...) leaves the
        // zombie at 20 hp and makes the star track that neck, so with the zombie at x 4 the star
        // sits at (4, 1.5, 0).
        Manager m = Scene.Stage(3);
        UnitZombie z = m.ZombieList[0];
        Transform neck = new GameObject("Bip001 Neck").transform;
        neck.parent = z.Tm;
        neck.localPosition = new Vector3(0, 1.5f, 0);
        Star s = Scene.Make<Star>();
        s.OnFollow(2, z.gameObject);
        Assert.Equal(20, z.CurrentHp);
        z.Tm.position = new Vector3(4, 0, 0);
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(4, 1.5f, 0), Pos(s));
        // Split yields 2 parts only when "play GetStar_0" occurs exactly once, so the kill awards
        // the star one time. It lights HUD slot 2 and hides the star.
        string log = Scene.Log(() => { z.Damage(20, DIR.Left, 0); Scene.Run(0.1f); });
        Assert.Equal(2, log.Split("play GetStar_0").Length);
        Assert.True(m.sc_Ui_InGameInfo.go_img_StarList[2].activeSelf);
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void StageEndStopsPlayAndSavesStars()
    {
        Manager m = Scene.Stage();
        // Stage numbers 1, 2 and 3 and star 2 are set before the player walks into the end area at
        // x 3. That frame stops play, GetStageStar(1, 2, 3) reads 4, the clear panel shows and the
        // camera stays at x 0.
        m.PlayerNum = 1; m.StageLv = 2; m.CurrentStageNum = 3;
        m.AddStar(2);
        Scene.Area<StageEnd>(3, 0.5f, 2, 2);
        Host.Frame(0.02f);
        Assert.True(m.isGamePlay());
        m.sc_Player.Tm.position = new Vector3(3, 0, 0);
        Host.Frame(0.02f);
        Assert.False(m.isGamePlay());
        Assert.Equal(4, m.GetStageStar(1, 2, 3));
        Assert.True(m.go_StageClear.activeSelf);
        Assert.Equal(0, m.tm_Camera.position.x);
    }
}
