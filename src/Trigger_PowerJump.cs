/*
 * Launches the player along a curve when they enter this object's collider rectangle. On entry it
 * saves the start position, plays the powerjump animation and cuts input. run_PowerJump then
 * drives the player along a cubic Bezier to tm_EndPos over 1.1 s, and run_Lerp slides them 1.2
 * units further along +x over 0.7 s before control returns. bShow limits this to one launch per
 * enable.
 */
using UnityEngine;

public class Trigger_PowerJump : MonoBehaviour 
{
    public Transform tm_EndPos;

    /// <summary>
    /// Offset from the start point to the first control point; the default (0, 1, 0) makes the path
    /// leave straight upward.
    /// </summary>
    public Vector3  StartDir_Power = new Vector3(0, 1, 0);
    public Vector3  PlayerPos;

    private Vector2 StartPos;
    private Vector2 EndPos;
    private bool    bShow;

    private bool    bPowerJump;
    private float   PowerJumpTime;
    /// <summary>
    /// 1/1.1 turns elapsed seconds into curve progress, so t reaches 1 after 1.1 s; in the same
    /// way, 1/0.7 makes the slide last 0.7 s.
    /// </summary>
    private float   PowerJumpTimeMul = 1/1.1f;

    private bool    bLerp;
    private float   LerpTime;
    private float   LerpTimeMul = 1.0f/0.7f;

    void OnEnable()
    {
        bPowerJump = false;
        bLerp = false;
        bShow = false;
        Area_Init();
    }

    void Update()
    {
        if (!bShow)
        {
            if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
            {
                PlayerPos = Manager.Instance.sc_Player.Tm.position;
                bShow = true; 

                Manager.Instance.sc_Player.sc_UnitAnimation.Play("powerjump");
                // Player control is turned off here; run_Lerp gives it back when the slide ends.
                Manager.Instance.sc_Player.bPlayerCtlState = false;

                bPowerJump = true;
                PowerJumpTime = 0;
            }
        }

        // Both run every frame in this order, so on the frame the curve finishes, the slide
        // already takes its first step.
        run_PowerJump();
        run_Lerp();
    }

    void Area_Init()
    {
        Vector3 _size   = GetComponent<BoxCollider>().size;
        Vector3 _center = GetComponent<BoxCollider>().center;
        Vector2 _pos = new Vector2(transform.position.x + _center.x, transform.position.y + _center.y);
				
        StartPos.x  = _pos.x - _size.x * 0.5f;
        EndPos.x    = _pos.x + _size.x * 0.5f;
        StartPos.y  = _pos.y - _size.y * 0.5f;
        EndPos.y    = _pos.y + _size.y * 0.5f;
    }

    public bool GetAreaEnter(Vector2 _pos)
    {
        if (StartPos.x < _pos.x && EndPos.x > _pos.x && StartPos.y < _pos.y && EndPos.y > _pos.y)
        {
            return true;
        }
        return false;
    }

    private void run_PowerJump()
    {
        if (!bPowerJump)
        {
            return;
        }

        PowerJumpTime += Time.deltaTime * PowerJumpTimeMul;

        // The control points are PlayerPos, PlayerPos + StartDir_Power, tm_EndPos + up and
        // tm_EndPos, so the player comes down onto the end point from directly above.
        Manager.Instance.sc_Player.Tm.position = GetBezier_Dir_Vec3(PlayerPos, StartDir_Power,
                                                 tm_EndPos.position, Vector3.up, PowerJumpTime);

        // PowerJumpTime may pass 1 on the last frame; because Vector3.Lerp clamps t, every step of
        // the curve then yields its second point, and the player lands exactly on tm_EndPos.
        if (PowerJumpTime >= 1.0f)
        {
            bPowerJump = false;
            bLerp = true;
            LerpTime = 0;
        }
    }

    private void run_Lerp()
    {
        if (!bLerp)
        {
            return;
        }

        LerpTime += Time.deltaTime * LerpTimeMul;

        // Vector3.Lerp clamps LerpTime to 1, so the last step lands exactly on the slide's end.
        Manager.Instance.sc_Player.Tm.position = Vector3.Lerp(tm_EndPos.position, tm_EndPos.position + new Vector3(1.2f , 0, 0), LerpTime);

        if (LerpTime >= 1.0f)
        {
            bLerp = false;
            Manager.Instance.sc_Player.bPlayerCtlState = true;
        }
    }

    /// <summary>
    /// De Casteljau evaluation of a cubic Bezier with absolute control points; Vector2.Lerp clamps
    /// any _t outside 0 to 1.
    /// </summary>
    public static Vector2 GetBezier(Vector2 _startPoint, Vector2 _startBezierValue, Vector2 _endPoint, Vector2 _endBezierValue, float _t)
    {
        Vector2 _targetV = Vector2.zero;

        // Step1 Start & BezierValue
        Vector2 _BezierV0 = Vector2.Lerp(_startPoint, _startBezierValue, _t);
        // Step2 BezierValue & BezierValue
        Vector2 _BezierV1 = Vector2.Lerp(_startBezierValue, _endBezierValue, _t);
        // Step3 BezierValue & End
        Vector2 _BezierV2 = Vector2.Lerp(_endBezierValue, _endPoint, _t);

        // BezierValue
        Vector2 _BezierV3 = Vector2.Lerp(_BezierV0, _BezierV1, _t);
        Vector2 _BezierV4 = Vector2.Lerp(_BezierV1, _BezierV2, _t);
        // Return
        _targetV = Vector2.Lerp(_BezierV3, _BezierV4, _t);

        return _targetV;
    }

    /// <summary>
    /// Same curve, but the inner control points are given as offsets from the start and end points.
    /// </summary>
    public static Vector2 GetBezier_Dir(Vector2 _startPoint, Vector2 _startBezierDir, Vector2 _endPoint, Vector2 _endBezierDir, float _t)
    {
        Vector2 _targetV = Vector2.zero;

        // Step1 Start & BezierValue
        Vector2 _BezierV0 = Vector2.Lerp(_startPoint, _startPoint + _startBezierDir, _t);
        // Step2 BezierValue & BezierValue
        Vector2 _BezierV1 = Vector2.Lerp(_startPoint + _startBezierDir, _endPoint + _endBezierDir, _t);
        // Step3 BezierValue & End
        Vector2 _BezierV2 = Vector2.Lerp(_endPoint + _endBezierDir, _endPoint, _t);

        // BezierValue
        Vector2 _BezierV3 = Vector2.Lerp(_BezierV0, _BezierV1, _t);
        Vector2 _BezierV4 = Vector2.Lerp(_BezierV1, _BezierV2, _t);
        // Return
        _targetV = Vector2.Lerp(_BezierV3, _BezierV4, _t);

        return _targetV;
    }

    /// <summary>
    /// Example: start (0,0,0), start dir (0,1,0), end (4,0,0) and end dir up give inner points
    /// (0,1,0) and (4,1,0); at t = 0.5 the result is (2, 0.75, 0).
    /// </summary>
    public static Vector3 GetBezier_Dir_Vec3(Vector3 _startPoint, Vector3 _startBezierDir, Vector3 _endPoint, Vector3 _endBezierDir, float _t)
    {
        Vector3 _targetV = Vector3.zero;

        // Step1 Start & BezierValue
        Vector3 _BezierV0 = Vector3.Lerp(_startPoint, _startPoint + _startBezierDir, _t);
        // Step2 BezierValue & BezierValue
        Vector3 _BezierV1 = Vector3.Lerp(_startPoint + _startBezierDir, _endPoint + _endBezierDir, _t);
        // Step3 BezierValue & End
        Vector3 _BezierV2 = Vector3.Lerp(_endPoint + _endBezierDir, _endPoint, _t);

        // BezierValue
        Vector3 _BezierV3 = Vector3.Lerp(_BezierV0, _BezierV1, _t);
        Vector3 _BezierV4 = Vector3.Lerp(_BezierV1, _BezierV2, _t);
        // Return
        _targetV = Vector3.Lerp(_BezierV3, _BezierV4, _t);

        return _targetV;
    }
}
