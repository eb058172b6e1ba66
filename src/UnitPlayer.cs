/*
 * Drives the player unit. Move turns it and steps it sideways at MoveSpeed units per second, and
 * Idle and Jump switch its animation. Jump starts an arc that Update advances each frame. While
 * bPlayerCtlState is false, Move, Idle and Jump do nothing, but an arc already started still runs
 * to its end. Animations are played by state name through an optional UnitAnimation.
 */
using UnityEngine;

/// <summary>
/// The player's unit: walks, idles, jumps one arc and plays its animations.
/// </summary>
public class UnitPlayer : MonoBehaviour
{
    public Transform Tm;
    public Vector2 Size = new Vector2(0.6f, 1.2f);
    public int Def;
    public int Hp;
    public int HpMax;
    public float MoveSpeed = 2f;
    public UnitAnimation sc_UnitAnimation;
    public bool bPlayerCtlState = true;

    private const float JumpHeight = 1f;
    private const float JumpEndTime = 0.6f;

    private bool bJump;
    private float JumpTime;
    private float JumpFloorY;

    void Awake()
    {
        Tm = transform;
    }

    void Update()
    {
        run_Jump();
    }

    public void Move(EnumList.DIR _dir)
    {
        if (!bPlayerCtlState)
        {
            return;
        }

        Tm.rotation = Info.GetRotationDir(_dir);
        // Only x changes here, so walking mid-jump combines with the arc that run_Jump writes to
        // y; the step scales with frame time.
        Tm.position += new Vector3(Info.GetRaydirInt(_dir, false) * MoveSpeed * Time.deltaTime, 0, 0);
        PlayAni("run");
    }

    public void Idle()
    {
        if (!bPlayerCtlState)
        {
            return;
        }

        PlayAni("idle");
    }

    public void Jump()
    {
        // A second Jump during the arc is ignored, so JumpFloorY keeps the height the first one
        // left from.
        if (bJump || !bPlayerCtlState)
        {
            return;
        }

        bJump = true;
        JumpTime = 0;
        JumpFloorY = Tm.position.y;
        PlayAni("jump");
    }

    public void OnSpeech()
    {
        PlayAni("speech");
    }

    // A parabola over JumpEndTime seconds that lands back on the height it left.
    private void run_Jump()
    {
        if (!bJump)
        {
            return;
        }

        JumpTime += Time.deltaTime;
        float _t = JumpTime / JumpEndTime;

        Vector3 _pos = Tm.position;
        if (_t >= 1f)
        {
            _pos.y = JumpFloorY;
            bJump = false;
            // Idle() does nothing while bPlayerCtlState is false, so in that case the jump
            // animation stays on.
            Idle();
        }
        else
        {
            // 4h·t(1−t) is 0 at t = 0 and t = 1 and peaks at h when t = 0.5. For example, at 0.15
            // s t = 0.25, so y is the floor height plus 0.75.
            _pos.y = JumpFloorY + 4f * JumpHeight * _t * (1f - _t);
        }
        Tm.position = _pos;
    }

    private void PlayAni(string _name)
    {
        if (sc_UnitAnimation != null)
        {
            sc_UnitAnimation.Play(_name);
        }
    }
}
