using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a clean engine stand-in.</summary>
public abstract class EngineTest
{
    protected EngineTest() { Host.Reset(); }
}

/// <summary>Builds objects and stages as a host would: inactive, set up, then activated.</summary>
public static class Scene
{
    public static T Make<T>(float x = 0, float y = 0, Action<T> setup = null, bool fill = true) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        T c = go.AddComponent<T>();
        if (fill)
            Host.FillSceneFields(c);
        if (setup != null)
            setup(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>A box-area component such as a trigger, with its collider of that size.</summary>
    public static T Area<T>(float x, float y, float w, float h, Action<T> setup = null) where T : Component
    {
        return Make<T>(x, y, c => {
            BoxCollider box = c.GetComponent<BoxCollider>() ?? c.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(w, h, 1);
            if (setup != null)
                setup(c);
        });
    }

    /// <summary>
    /// A stage: Manager with its HUD, bullet counter, timer icon, death screen, tutorial and
    /// characters, the player at the origin, zombies at the given x on floor 0, and the speech-bubble
    /// prefab; one frame has run, so every Start has.
    /// </summary>
    public static Manager Stage(params float[] zombieX)
    {
        Manager m = Make<Manager>(setup: mgr => {
            Host.FillSceneFields(mgr);
            foreach (Component c in new Component[] { mgr.sc_Ui_InGameInfo, mgr.sc_BulletCount, mgr.sc_YouDie, mgr.sc_IconList, mgr.sc_Tuto, mgr.sc_ChrList, mgr.sc_Player })
                Host.FillSceneFields(c);
            Host.FillSceneFields(mgr.sc_IconList.sc_Timer);
            mgr.sc_IconList.sc_Timer.gameObject.AddComponent<FollowText>();
            Host.FillSceneFields(mgr.sc_Player.sc_UnitAnimation);
            mgr.sc_Player.transform.parent = null;
            mgr.sc_YouDie.gameObject.SetActive(false);
            mgr.go_StageClear.SetActive(false);
        }, fill: false);
        foreach (float x in zombieX)
            Make<UnitZombie>(x);
        GameObject bubble = new GameObject("Icon_SpeechBubble0");
        bubble.SetActive(false);
        SpeechBubble sb = bubble.AddComponent<SpeechBubble>();
        sb.sc_FollowText = bubble.AddComponent<FollowText>();
        Host.FillSceneFields(sb);
        Resources.Register("Prefab/Ngui/Icon_SpeechBubble0", bubble);
        bubble.SetActive(true);
        Host.Frame(0.02f);
        return m;
    }

    public static void Run(float seconds, float dt = 0.02f)
    {
        for (float t = 0; t < seconds - dt * 0.5f; t += dt)
            Host.Frame(dt);
    }

    /// <summary>What the stand-ins write to the console while a runs.</summary>
    public static string Log(Action a)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { a(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }
}
