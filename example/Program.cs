// The start: does the engine's part and no more. It builds one short stage in code, as a saved
// scene would hold it, then runs frames while it presses the touch buttons, and prints what the
// game shows. The stand-ins' own lines (sounds, analytics) show as they come.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Set while BuildStage runs; Show and Main read the HUD, player position and saved stars
    /// through it.
    /// </summary>
    static Manager manager;
    /// <summary>
    /// The two zombies made in BuildStage, kept so Show can print their current HP in the same
    /// order.
    /// </summary>
    static UnitZombie[] zombies;

    /// <summary>
    /// The object stays inactive while the component is added, its scene fields are filled and
    /// setup runs. This way its enable-time code sees those values when SetActive(true) runs.
    /// </summary>
    static T Make<T>(string name, float x, float y, Action<T> setup = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        T c = go.AddComponent<T>();
        Host.FillSceneFields(c);
        setup?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static T Area<T>(string name, float x, float w, Action<T> setup = null) where T : Component
    {
        // Every area sits at height 0.5 with a box collider 2 high and w wide; a BoxCollider the
        // component already brought is reused.
        return Make<T>(name, x, 0.5f, c => {
            (c.GetComponent<BoxCollider>() ?? c.gameObject.AddComponent<BoxCollider>()).size = new Vector3(w, 2f, 1f);
            setup?.Invoke(c);
        });
    }

    static void BuildStage()
    {
        // The camera comes first because the Manager's setup hands it to both of its camera
        // fields.
        Camera cam = Make<Camera>("Main Camera", 0f, 1f);
        Make<Sound>("Sound", 0f, 0f, s => s.gameObject.AddComponent<AudioSource>());
        Make<PoolManager>("PoolManager", 0f, 0f);

        // The bubble template is registered under the path CreateSpeechBubble builds for type
        // Talk. Its FollowText is wired before activation.
        GameObject bubble = new GameObject("Icon_SpeechBubble0");
        bubble.SetActive(false);
        SpeechBubble sb = bubble.AddComponent<SpeechBubble>();
        sb.sc_FollowText = bubble.AddComponent<FollowText>();
        Host.FillSceneFields(sb);
        Resources.Register("Prefab/Ngui/Icon_SpeechBubble0", bubble);
        bubble.SetActive(true);

        manager = Make<Manager>("Manager", 0f, 0f, m => {
            // The Manager's nested HUD, death screen, icon list and player need their scene fields
            // filled before the Manager activates.
            foreach (Component c in new Component[] { m.sc_Ui_InGameInfo, m.sc_BulletCount, m.sc_YouDie, m.sc_IconList, m.sc_Player })
                Host.FillSceneFields(c);
            Host.FillSceneFields(m.sc_IconList.sc_Timer);
            m.sc_IconList.sc_Timer.gameObject.AddComponent<FollowText>();
            Host.FillSceneFields(m.sc_Player.sc_UnitAnimation);
            // Detached so the player's position no longer follows the Manager's transform.
            m.sc_Player.transform.parent = null;
            m.gameCamera = m.uiCamera = cam;
            m.tm_Camera = cam.transform;
            // The death and clear screens start hidden; StageComplete and Damage turn them on.
            m.sc_YouDie.gameObject.SetActive(false);
            m.go_StageClear.SetActive(false);
        });

        // Zombies at x 3 and 5 stand ahead of the player, the NPC stands behind it, the star is at
        // 8 and the stage end is at 12.
        zombies = new[] { Make<UnitZombie>("Zombie0", 3f, 0f), Make<UnitZombie>("Zombie1", 5f, 0f) };
        Make<UnitNpc>("Npc", -2f, 0f);
        Make<Star>("Star", 8f, 0f, s => s.tm_Center.localPosition = new Vector3(0f, 0.5f, 0f));
        Area<CameraCtl>("CameraStart", 0f, 2f, c => c.Type = EnumList.CAMERACTL.Start);
        // A narrow trigger at x 1.5 that reacts to the player passing on the first walk.
        Area<Trigger_SpeechBubble>("SpeechBubble", 1.5f, 0.5f, t => t.Type = EnumList.UNITTYPE.Player);
        Area<StageEnd>("StageEnd", 12f, 1f);
    }

    static Ctl_Button Button(EnumList.BTNLIST type)
    {
        // Each button is named after its type and sits at the origin; it acts only through the
        // OnPress messages Hold sends.
        return Make<Ctl_Button>(type.ToString(), 0f, 0f, b => b.Type = type);
    }

    static void Run(float seconds)
    {
        // Fixed 0.02-second frames; rounding the count makes 0.3 seconds 15 frames and 0.02
        // seconds one frame.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            Host.Frame(0.02f);
    }

    static void Hold(Ctl_Button button, float seconds)
    {
        // The press lasts the whole span, because the release is sent only after the frames have
        // run.
        button.SendMessage("OnPress", true);
        Run(seconds);
        button.SendMessage("OnPress", false);
    }

    static void Show(string step)
    {
        ui_InGameInfo hud = manager.sc_Ui_InGameInfo;
        Vector3 pos = manager.GetPlayerPos();
        // Reads the first three star images: '*' for shown, '-' for hidden.
        string stars = new string(hud.go_img_StarList.Take(3).Select(s => s.activeSelf ? '*' : '-').ToArray());
        Console.WriteLine("{0,-14} x {1,5:F2}  y {2,4:F2}  HP {3,-9}  bullets {4} | {5}  zombie HP {6}  stars {7}",
            step, pos.x, pos.y, hud.Label_HpAmount.text, hud.Label_BulletAmount[0].text, hud.Label_BulletAmount[1].text,
            string.Join(", ", zombies.Select(z => z.CurrentHp)), stars);
    }

    public static int Main()
    {
        BuildStage();
        Ctl_Button right = Button(EnumList.BTNLIST.btn_MoveRight);
        Ctl_Button jump = Button(EnumList.BTNLIST.btn_Jump);
        Ctl_Button gun = Button(EnumList.BTNLIST.btn_GunAttack0_AutoDir);
        Ctl_Button hammer = Button(EnumList.BTNLIST.btn_Hammer);
        Ctl_Button item = Button(EnumList.BTNLIST.btn_Item);

        // One frame before the first readout, so the stage has had its starting frame.
        Run(0.02f);
        Show("start");
        Hold(right, 1f);
        Show("walk right");
        Hold(jump, 0.3f);
        Show("jump");
        Run(0.4f);
        Show("landed");
        // Four shots 0.25 seconds apart, each printed, so the bullet count and the zombie HP can
        // be followed shot by shot.
        for (int i = 0; i < 4; i++)
        {
            Hold(gun, 0.25f);
            Show("shoot");
        }
        Hold(right, 1.1f);
        Show("walk right");
        Hold(hammer, 0.05f);
        Show("hammer");

        // A damage box at the player's x that targets every unit type, then set up through
        // DamageCollBox.Set; the next 0.2 seconds show its effect.
        DamageCollBox bite = Make<DamageCollBox>("ZombieBite", manager.GetPlayerPosX(), 0.5f, d => {
            d.gameObject.AddComponent<BoxCollider>();
            d.TargetType = EnumList.UNITTYPE.All;
        });
        bite.Set(0.1f, 12, 14);
        Run(0.2f);
        Show("zombie bite");
        // The item is used right after the bite, so the printout shows the heal against the HP
        // just lost.
        Hold(item, 0.05f);
        Show("item");

        Hold(right, 2f);
        Show("star");
        Hold(right, 2f);
        Show("stage end");
        // Prints whether play is still on, whether the clear screen shows, and the star bits saved
        // for this player, level and stage.
        Console.WriteLine("playing {0}, stage clear shown {1}, stars saved {2}", manager.isGamePlay(), manager.go_StageClear.activeSelf,
            manager.GetStageStar(manager.GetPlayerNum(), manager.GetStageLv(), manager.GetCurrentStageNum()));
        return 0;
    }
}
