using UnityEngine;

/// <summary>
/// Shakes a target's local position with fading strength, then puts it back where it was.
/// </summary>
public class ObjectShake
{
    private Transform tm_Target;
    private Vector3 StartPos;
    private bool bShake;
    private bool bRealTime;
    private float ShakePower;
    private float ShakeEndTime;
    private float ShakeTime;

    public void OnCameraShake_UI(EnumList.CAMERASHAKE _type, bool _realTime, Transform _target)
    {
        // A shake already running is put back first, so its offset is not taken as the rest place.
        if (bShake)
        {
            tm_Target.localPosition = StartPos;
        }

        switch (_type)
        {
            case EnumList.CAMERASHAKE.strong:
                ShakePower = 10f;
                ShakeEndTime = 0.3f;
                break;
        }

        tm_Target = _target;
        StartPos = _target.localPosition;
        bRealTime = _realTime;
        ShakeTime = 0;
        bShake = true;
    }

    public void run_CameraShake()
    {
        if (!bShake)
        {
            return;
        }

        ShakeTime += bRealTime ? RealTime.deltaTime : Time.deltaTime;

        if (ShakeTime >= ShakeEndTime)
        {
            tm_Target.localPosition = StartPos;
            bShake = false;
            return;
        }

        float _power = ShakePower * (1f - ShakeTime / ShakeEndTime);
        tm_Target.localPosition = StartPos + Random.insideUnitSphere * _power;
    }
}
