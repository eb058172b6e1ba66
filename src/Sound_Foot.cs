/*
 * Plays Manager's current footstep sound, but only when SoundActive is set and the game is in
 * play.
 */
using UnityEngine;

public class Sound_Foot : MonoBehaviour
{
    public bool SoundActive;

    public void OnSoundFoot()
    {
        if (!SoundActive)
            return;

        if (Manager.Instance.isGamePlay())
            Sound.Instance.Play(Manager.Instance.GetFootSound());

    }
}
