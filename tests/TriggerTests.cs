/*
 * Plays stage triggers, effects and show components frame by frame and checks hp, spawned effects,
 * event objects, NPC visibility, bubbles, animation states and time scale. Fx finds spawned
 * effects by the "(Clone)" suffix that Unity adds to instantiated copies, and Bubbles lists the
 * live speech bubbles. Put moves the player, and Off switches objects off so a test can see a
 * trigger switch them on. NpcEvent sets the stage number before making the trigger because stages
 * 15 and 18 start differently.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static EnumList;

public class TriggerTests : EngineTest
{
    static Transform[] Fx(string n) => Object.FindObjectsOfType<Transform>().Where(t => t.name == n + "(Clone)").ToArray();
    static SpeechBubble[] Bubbles() => Object.FindObjectsOfType<SpeechBubble>();
    static void Put(Manager m, float x, float y = 0) => m.sc_Player.Tm.position = new Vector3(x, y, 0);
    static void Off(GameObject[] l) { foreach (GameObject g in l) g.SetActive(false); }
    /// <summary>
    /// The event objects are switched off right after filling, so any that are active later were
    /// turned on by the trigger.
    /// </summary>
    static void Events(IngameEventList e) { Host.FillSceneFields(e); Off(e.go_EventList); }

    [Fact]
    public void Damage_HurtsPlayerOnItsFloorUntilElectricKey()
    {
        // The area is 2x4 at the origin. One frame takes the player from 75 to 53 and spawns one
        // fx_Shock at the origin.
        Manager m = Scene.Stage(0.5f);
        Trigger_Damage d = Scene.Make<Trigger_Damage>(setup: c => { c.Coll_DamageArea.size = new Vector3(2, 4, 1); c.Fx_DamageName = "fx_Shock"; });
        Host.Frame(0.02f);
        Assert.Equal("53 / 75", m.sc_Ui_InGameInfo.Label_HpAmount.text);
        Assert.Equal(Vector3.zero, Fx("fx_Shock").Single().position);
        // At y 1.6 the player is on another floor and takes no damage.
        Put(m, 0, 1.6f);
        Host.Frame(0.02f);
        Assert.Equal(53, m.sc_Player.Hp);
        // Back on floor 0 the player is hit again, 53 to 31. Once the Electric key is added, the
        // next frame switches the trigger off and hp stays at 31.
        Put(m, 0);
        Host.Frame(0.02f);
        m.AddItemKey(TRIGGERITEMKEY.Electric, 1);
        Host.Frame(0.02f);
        Assert.False(d.gameObject.activeSelf);
        Assert.Equal(31, m.sc_Player.Hp);
    }

    [Fact]
    public void Fx_EntryEffectFootSoundAndMoveIdleSlots()
    {
        // A zombie stands inside the 2x2 area at x 3. It brings up move slot 1 on the first frame
        // and idle slot 1 at its own position on the second, but it spawns no splash.
        Manager m = Scene.Stage(3f);
        Sound_Foot foot = Scene.Make<Sound_Foot>(setup: c => c.SoundActive = true);
        Trigger_Fx f = Scene.Make<Trigger_Fx>(3, 0, c => {
            c.Coll_DamageArea.size = new Vector3(2, 2, 1);
            c.Fx_AreaIn = true;
            c.Fx_InName = "fx_Splash";
            Off(c.FxMoveList.Concat(c.FxIdleList).Select(h => h.gameObject).ToArray());
        });
        Host.Frame(0.02f);
        Assert.Empty(Fx("fx_Splash"));
        Assert.True(f.FxMoveList[1].gameObject.activeSelf);
        Host.Frame(0.02f);
        Assert.True(f.FxIdleList[1].gameObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), f.FxIdleList[1].transform.position);
        // The player enters at (2.5, 0.5). The splash and move slot 0 appear at (2.5, 0, 0), with
        // y at the trigger's 0, and the foot sound switches to the water variant.
        Put(m, 2.5f, 0.5f);
        Scene.Run(0.1f);
        Assert.Equal(new Vector3(2.5f, 0, 0), Fx("fx_Splash").Single().position);
        Assert.True(f.FxMoveList[0].gameObject.activeSelf);
        Assert.Equal(new Vector3(2.5f, 0, 0), f.FxMoveList[0].transform.position);
        Assert.Equal("play run_Pc_Water", Scene.Log(foot.OnSoundFoot).Trim());
        // Leaving spawns a second splash and the foot sound goes back to the plain one.
        Put(m, 0);
        Scene.Run(0.12f);
        Assert.Equal(2, Fx("fx_Splash").Length);
        Assert.Equal("play run_Pc", Scene.Log(foot.OnSoundFoot).Trim());
        // With idle slot 0 switched off, 1.1 s of standing at x 3.5 brings it back at the player's
        // position.
        f.FxIdleList[0].gameObject.SetActive(false);
        Put(m, 3.5f);
        Scene.Run(1.1f);
        Assert.Equal(new Vector3(3.5f, 0, 0), f.FxIdleList[0].transform.position);
    }

    [Theory]
    [InlineData(UNITTYPE.Player)]
    [InlineData(UNITTYPE.Npc)]
    public void IngameEventKey_TurnsEventsOnOnce(UNITTYPE type)
    {
        // The NPC at x 9 is made before the stage. Only the unit of the trigger's Type sets off
        // the events, and once they are switched off again they stay off, so the trigger fires
        // once.
        UnitNpc npc = Scene.Make<UnitNpc>(9);
        Manager m = Scene.Stage();
        Trigger_IngameEventKey t = Scene.Make<Trigger_IngameEventKey>(3, 0, c => { c.Type = type; c.Coll_TriggerArea.size = new Vector3(2, 2, 1); Events(c.info_Evenet); });
        GameObject[] ev = t.info_Evenet.go_EventList;
        Host.Frame(0.02f);
        Assert.False(ev[0].activeSelf);
        if (type == UNITTYPE.Npc) npc.transform.position = new Vector3(3, 0, 0); else Put(m, 3);
        Host.Frame(0.02f);
        Assert.All(ev, g => Assert.True(g.activeSelf));
        Off(ev);
        Host.Frame(0.02f);
        Assert.False(ev[0].activeSelf);
    }

    static Trigger_NpcEvent NpcEvent(Manager m, int stage)
    {
        m.CurrentStageNum = stage;
        return Scene.Make<Trigger_NpcEvent>(3, 0, c => {
            c.Coll_TriggerArea.size = new Vector3(2, 2, 1);
            Host.FillSceneFields(c.sc_NpcAnimation);
            Host.FillSceneFields(c.sc_ShowPlay);
            Host.FillSceneFields(c.sc_ShowPlay.sc_UnitAnimation);
            c.info_Show.AniName = "wave";
        });
    }

    [Fact]
    public void NpcEvent_Stage18_AppearsTalksGivesKeyAndJoinsWhenPassed()
    {
        // At stage 18 the NPC is hidden until the player reaches x 3. Then it shows with one
        // "Arrow_Left" bubble and the "wave" show, and the HUD NPC icon is off.
        Manager m = Scene.Stage();
        GameObject hud = m.sc_Ui_InGameInfo.go_Img_Npc02;
        Trigger_NpcEvent t = NpcEvent(m, 18);
        Assert.False(t.go_Npc.activeSelf);
        Put(m, 3);
        Host.Frame(0.02f);
        Assert.True(t.go_Npc.activeSelf);
        Assert.False(hud.activeSelf);
        Assert.Equal("Arrow_Left", Bubbles().Single().img_Talk.spriteName);
        Assert.Equal("wave", t.sc_ShowPlay.sc_UnitAnimation.animator.StateName);
        // The player stays inside for 1 + 645 frames (12.92 s) with no key given. Within the next
        // 10 frames the key arrives, the NPC hides and the HUD icon comes on.
        Put(m, 3.5f);
        Scene.Run(12.9f);
        Assert.True(t.go_Npc.activeSelf);
        Assert.Equal(0, m.GetItemKey(TRIGGERITEMKEY.Key));
        Scene.Run(0.2f);
        Assert.Equal(1, m.GetItemKey(TRIGGERITEMKEY.Key));
        Assert.False(t.go_Npc.activeSelf);
        Assert.True(hud.activeSelf);
    }

    [Fact]
    public void NpcEvent_Stage15_JoinsAtOnceOnEntry()
    {
        // At stage 15 the NPC is visible from the start playing "event0". Entering hides it, shows
        // the HUD icon and switches the trigger itself off.
        Manager m = Scene.Stage();
        Trigger_NpcEvent t = NpcEvent(m, 15);
        Assert.True(t.go_Npc.activeSelf);
        Assert.Equal("event0", t.sc_NpcAnimation.animator.StateName);
        Put(m, 3);
        Host.Frame(0.02f);
        Assert.False(t.go_Npc.activeSelf);
        Assert.True(m.sc_Ui_InGameInfo.go_Img_Npc02.activeSelf);
        Assert.False(t.gameObject.activeSelf);
    }

    [Fact]
    public void NpcEventKey_FirstNpcFiresEventShowAndStage25Timer()
    {
        // The NPC at x 3 is already inside the trigger when it starts. One frame at stage 25 turns
        // on every event, plays "cheer" on the NPC's show and puts timer "10" at (3, -0.5, 0).
        UnitNpc npc = Scene.Make<UnitNpc>(3, setup: n => {
            ShowPlay s = n.gameObject.AddComponent<ShowPlay>();
            Host.FillSceneFields(s);
            Host.FillSceneFields(s.sc_UnitAnimation);
        });
        Manager m = Scene.Stage();
        m.CurrentStageNum = 25;
        Trigger_NpcEventKey t = Scene.Make<Trigger_NpcEventKey>(3, 0, c => {
            c.Coll_TriggerArea.size = new Vector3(2, 2, 1);
            Events(c.info_Evenet);
            c.info_Show.AniName = "cheer";
        });
        Host.Frame(0.02f);
        Assert.All(t.info_Evenet.go_EventList, g => Assert.True(g.activeSelf));
        Assert.Equal("cheer", npc.GetComponent<ShowPlay>().sc_UnitAnimation.animator.StateName);
        Assert.Equal("10", m.sc_IconList.sc_Timer.Label_Time.text);
        Assert.Equal(new Vector3(3, -0.5f, 0), m.sc_IconList.sc_Timer.transform.position);
    }

    [Fact]
    public void PowerJump_CurvesToEndThenSlides()
    {
        // Standing in the jump area takes control from the player. The jump press starts
        // "powerjump", and releasing the move button does not change it.
        Manager m = Scene.Stage();
        UnitPlayer p = m.sc_Player;
        Scene.Area<Trigger_PowerJump>(0, 0, 2, 2, c => c.tm_EndPos.position = new Vector3(5, 3, 0));
        Host.Frame(0.02f);
        Assert.False(p.bPlayerCtlState);
        Scene.Make<Ctl_Button>(setup: c => c.Type = BTNLIST.btn_Jump).SendMessage("OnPress", true);
        Ctl_Button move = Scene.Make<Ctl_Button>(setup: c => c.Type = BTNLIST.btn_MoveRight);
        move.SendMessage("OnPress", false);
        Assert.Equal("powerjump", p.sc_UnitAnimation.animator.StateName);
        // Mid-curve the player is near (2.43, 2.21). It then reaches the end point (5, 3) within
        // 0.1 in x, slides to rest at (6.2, 3, 0), and moving right works again afterwards.
        Scene.Run(0.53f);
        Assert.Equal(2.43f, p.Tm.position.x, 2);
        Assert.Equal(2.21f, p.Tm.position.y, 2);
        Scene.Run(0.56f);
        Assert.InRange(p.Tm.position.x, 5, 5.1f);
        Assert.Equal(3, p.Tm.position.y, 3);
        Scene.Run(1f);
        Assert.Equal(new Vector3(6.2f, 3, 0), p.Tm.position);
        move.SendMessage("OnPress", true);
        Scene.Run(0.5f);
        Assert.True(p.Tm.position.x > 6.5f);
    }

    [Fact]
    public void SpeechBubble_ShowsOverPlayerAndTurnsOff()
    {
        Manager m = Scene.Stage();
        // After two frames one bubble hangs under tm_Ui 1.2 above the player showing "Smile", the
        // player plays "speech" and the trigger is switched off.
        Trigger_SpeechBubble t = Scene.Area<Trigger_SpeechBubble>(0, 0, 2, 2, c => { c.Type = UNITTYPE.Player; c.Talk_Type = TALK.Smile; });
        Scene.Run(0.04f);
        SpeechBubble b = Bubbles().Single();
        Assert.Same(m.tm_Ui, b.transform.parent);
        Assert.Equal("Smile", b.img_Talk.spriteName);
        Assert.Equal(new Vector3(0, 1.2f, 0), b.transform.position);
        Assert.Equal("speech", m.sc_Player.sc_UnitAnimation.animator.StateName);
        Assert.False(t.gameObject.activeSelf);
    }

    [Fact]
    public void SpeechBubble_OnePerPlace()
    {
        Manager m = Scene.Stage();
        // The fourth argument picks the place. The second call at place 0 replaces Help with
        // Smile, and place 1 gets a bubble of its own.
        m.ShowIconSpeechBubble(SPEECHBUBBLETYPE.Talk, TALK.Help, 0, m.sc_Player.Tm, 1);
        m.ShowIconSpeechBubble(SPEECHBUBBLETYPE.Talk, TALK.Smile, 0, m.sc_Player.Tm, 1);
        m.ShowIconSpeechBubble(SPEECHBUBBLETYPE.Talk, TALK.Help, 1, m.sc_Player.Tm, 1);
        Host.Frame(0.02f);
        Assert.Equal(new[] { "Smile", "Help" }, Bubbles().Select(b => b.img_Talk.spriteName));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CashBox_ShownOnlyWhenShow(bool show)
    {
        Assert.Equal(show, Scene.Make<Trigger_CashBox>(setup: c => c.Show = show).gameObject.activeSelf);
    }

    [Fact]
    public void SoundFoot_PlaysFootSoundOnlyWhenActiveAndPlaying()
    {
        // The foot sound plays "run_Pc" only when SoundActive is set and the game has not been
        // stopped.
        Manager m = Scene.Stage();
        Sound_Foot on = Scene.Make<Sound_Foot>(setup: c => c.SoundActive = true);
        Sound_Foot off = Scene.Make<Sound_Foot>();
        Assert.Equal("play run_Pc", Scene.Log(on.OnSoundFoot).Trim());
        Assert.Equal("", Scene.Log(off.OnSoundFoot));
        m.GameStop();
        Assert.Equal("", Scene.Log(on.OnSoundFoot));
    }

    [Theory]
    [InlineData(ct_AniPlay.ANITYPE.Legacy)]
    [InlineData(ct_AniPlay.ANITYPE.Humanoid)]
    public void AniPlay_PlaysEntriesInOrderAfterDelays(ct_AniPlay.ANITYPE type)
    {
        // The frames add up to 0.08, 0.12, 0.58 and 0.64 s. "a" starts after 0.11 s and is still
        // on at 0.58, and "b" is on by 0.64, which fits a start at 0.11 + 0.51 = 0.62 counted from
        // the previous entry.
        ct_AniPlay a = Scene.Make<ct_AniPlay>(setup: c => {
            c.Type = type;
            c.PlayStartTime = new[] { 0.11f, 0.51f };
            c.PlayAnimation = new[] { "a", "b" };
            Host.FillSceneFields(c.Ani_Humanoid);
        });
        System.Func<string, bool> on = n => type == ct_AniPlay.ANITYPE.Legacy ? a.Ani_Legacy.IsPlaying(n) : a.Ani_Humanoid.animator.StateName == n;
        Scene.Run(0.08f);
        Assert.False(on("a"));
        Scene.Run(0.04f);
        Assert.True(on("a"));
        Scene.Run(0.46f);
        Assert.True(on("a"));
        Scene.Run(0.06f);
        Assert.True(on("b"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Show_SlowsThenShowsCloseOrEndingButton(bool ending)
    {
        // Time scale is 1 at 0.48 s and 0.1 by 0.52 s. No button shows at 5.32 s, and by 5.52 s
        // the Ending flag picks the ending button over the close button.
        ct_Show s = Scene.Make<ct_Show>(setup: c => {
            c.ShowTime = 1.01f;
            c.Ending = ending;
            Host.FillSceneFields(c.sc_Menu);
            Off(new[] { c.sc_Menu.go_btn_Close, c.sc_Menu.go_btn_Ending });
        });
        Scene.Run(0.48f);
        Assert.Equal(1, Time.timeScale);
        Scene.Run(0.04f);
        Assert.Equal(0.1f, Time.timeScale);
        Scene.Run(4.8f);
        Assert.False(s.sc_Menu.go_btn_Close.activeSelf || s.sc_Menu.go_btn_Ending.activeSelf);
        Scene.Run(0.2f);
        Assert.Equal(!ending, s.sc_Menu.go_btn_Close.activeSelf);
        Assert.Equal(ending, s.sc_Menu.go_btn_Ending.activeSelf);
    }

    [Fact]
    public void ShowSpeechBubble_OneAfterAnother()
    {
        Scene.Stage();
        // Bubble times count from the previous one: Help at 0.11 s, Smile at 0.11 + 0.31 = 0.42 s.
        // The first bubble shows between 0.08 and 0.12 s under tm_Ui with the open sound. At 0.40
        // s it sits at the attach point raised by Hegiht, (2, 1.5), and by 0.44 s Smile replaces
        // it with another open sound.
        ct_ShowSpeechBubble s = Scene.Make<ct_ShowSpeechBubble>(setup: c => {
            c.tm_ui_Attach.position = new Vector3(2, 1, 0);
            c.Info = new[] {
            new st_ShowSpeechBubbleInfo { ShowTime = 0.11f, Talk = TALK.Help, Hegiht = 0.5f },
            new st_ShowSpeechBubbleInfo { ShowTime = 0.31f, Talk = TALK.Smile } }; });
        Scene.Run(0.08f);
        Assert.Empty(Bubbles());
        Assert.Equal("play SpeechBubbleOpen", Scene.Log(() => Scene.Run(0.04f)).Trim());
        Assert.Same(s.tm_Ui, Bubbles().Single().transform.parent);
        Scene.Run(0.28f);
        Assert.Equal("Help", Bubbles().Single().img_Talk.spriteName);
        Assert.Equal(2, Bubbles().Single().transform.position.x, 3);
        Assert.Equal(1.5f, Bubbles().Single().transform.position.y, 3);
        Assert.Equal("play SpeechBubbleOpen", Scene.Log(() => Scene.Run(0.04f)).Trim());
        Assert.Equal("Smile", Bubbles().Single().img_Talk.spriteName);
    }

    [Fact]
    public void AttachCollBox_FollowsTargetAtPosZ()
    {
        Transform target = new GameObject("t").transform;
        // Position follows the target except for z, which is fixed at Pos_Z, and rotation is
        // copied as it is.
        Attach_CollBox a = Scene.Make<Attach_CollBox>(setup: c => { c.tm_Target = target; c.Pos_Z = -1; });
        target.position = new Vector3(2, 3, 4);
        target.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(2, 3, -1), a.transform.position);
        Assert.Equal(target.rotation, a.transform.rotation);
    }

    [Theory]
    [InlineData(0f, 1)]
    [InlineData(-10f, -1)]
    public void XYmove_LinearXCurveY(float parentX, int dir)
    {
        // A parent at x 0 sends the object toward +x and a parent at -10 toward -x. With Power
        // (100, 100) and the curve peaking at 0.1 s, y is above 50 at 0.1 s and back near 0 at 0.2
        // s, while x doubles, so x grows linearly.
        Transform parent = new GameObject("p").transform;
        parent.position = new Vector3(parentX, 0, 0);
        XYmove x = Scene.Make<XYmove>(setup: c => {
            c.transform.parent = parent;
            c.Power = new Vector2(100, 100);
            c.MoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(0.2f, 0));
        });
        Scene.Run(0.1f);
        Vector3 p1 = x.transform.localPosition;
        Assert.Equal(dir, System.Math.Sign(p1.x));
        Assert.True(p1.y > 50);
        Scene.Run(0.1f);
        Assert.Equal(2 * p1.x, x.transform.localPosition.x, 2);
        Assert.Equal(0, x.transform.localPosition.y, 2);
    }
}
