/*
 * Points the shared timer at a transform with a height offset, then starts it.
 */
using UnityEngine;

public class IconList : MonoBehaviour
{
    public ui_IngameTimer sc_Timer;

    public void ShowTimer(Transform _tm, float _time, float _offsetY)
    {
        sc_Timer.GetComponent<FollowText>().SetTarget(_tm, _offsetY);
        sc_Timer.OnStart(_time);
    }
}
