/*
 * Plays the PlayAnimation clips in order, on the legacy Animation or the UnitAnimation chosen by
 * Type, each once its PlayStartTime delay has passed since the previous clip or since enable.
 * Enabling restarts the sequence, and bPlay stops it after the last clip.
 */
using UnityEngine;
public class ct_AniPlay : MonoBehaviour
{
    public enum ANITYPE
    {
        Legacy,
        Humanoid,
    }

    public ANITYPE Type;
    public Animation Ani_Legacy;
    public UnitAnimation Ani_Humanoid;
    public float[] PlayStartTime;
    public string[] PlayAnimation;

    int PlayNum = 0;
    float StartTime = 0;
    bool bPlay = false;

    void OnEnable()
    {
        PlayNum = 0;
        StartTime = 0;
        bPlay = false;
    }

    void Update()
    {
        if (bPlay)
            return;

        StartTime += Time.deltaTime;

        // Example: delays {1, 0.5} play clip 0 just after 1 s and clip 1 about 0.5 s later.
        if (StartTime > PlayStartTime[PlayNum])
        {
            switch (Type)
            {
                case ANITYPE.Legacy:
                    Ani_Legacy.Play(PlayAnimation[PlayNum]);
                    break;
                case ANITYPE.Humanoid:
                    Ani_Humanoid.CutscenePlay(PlayAnimation[PlayNum]);
                    break;
            }

            StartTime = 0;
            PlayNum++;
            if (PlayNum >= PlayAnimation.Length)
            {
                bPlay = true;
            }
        }
    }

}
