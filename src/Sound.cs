/*
 * Plays the effect chosen from SOUNDMENU by loading the clip whose path is Resources/Sound plus
 * the member's name, and plays it once on one AudioSource. The instance is found in the scene, or
 * created on first use along with its own AudioSource.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects once each through one AudioSource.
/// </summary>
public class Sound : MonoBehaviour
{
    public static Sound instance_ = null;

    /// <summary>
    /// Member names must match clip file names, because Play loads by ToString(); renaming a member
    /// changes which clip loads.
    /// </summary>
    public enum SOUNDMENU
    {
        GetStar_0,
        Btn_Samll,
        SpeechBubbleOpen,
        run_Pc,
        run_Pc_Water,
        ui_Count,
    }

    public AudioSource sc_AudioSource;

    public static Sound Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = FindObjectOfType(typeof(Sound)) as Sound;
                if (instance_ == null)
                {
                    GameObject go = new GameObject("Sound");
                    go.AddComponent(typeof(AudioSource));
                    instance_ = go.AddComponent(typeof(Sound)) as Sound;
                }
            }
            return instance_;
        }
    }

    public void Play(SOUNDMENU _menu)
    {
        // The AudioSource is fetched lazily, so an instance whose field was never set still finds
        // the source on its own object.
        if (sc_AudioSource == null)
        {
            sc_AudioSource = GetComponent<AudioSource>();
        }

        // PlayOneShot lets clips overlap on the one source; the clip is loaded again on every
        // call.
        sc_AudioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + _menu.ToString()));
    }
}
