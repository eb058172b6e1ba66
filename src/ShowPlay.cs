/*
 * Plays the animation state named by the info's AniName on its UnitAnimation.
 */
using UnityEngine;

public class ShowPlay : MonoBehaviour
{
    public UnitAnimation sc_UnitAnimation;

    public void OnShowPlay(Info_ShowInfo _info)
    {
        sc_UnitAnimation.Play(_info.AniName);
    }
}
