/*
 * Places effects, each frame, under units standing inside its collider rectangle. run_ShowFxIn
 * fires an entry or exit effect and swaps the player's footstep sound as the player crosses the
 * edge. run_ShowFxIng places pooled Hide objects under the player and under each in-area zombie on
 * this floor, choosing an idle or a moving effect by comparing positions with the previous call.
 * The object switches itself off once the player holds an Electric item key.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trigger_Fx : MonoBehaviour 
{
    private Transform Tm;
    public BoxCollider  Coll_DamageArea;
    public bool         Player = true;
    public bool         Zombie = true;
    public bool         Npc = true;
    public bool         Fx_AreaIn;
    public bool         Fx_AreaIng = true;
    public string       Fx_InName;
    /// <summary>
    /// Index 0 of FxMoveList and FxIdleList serves the player and indices 1 to 5 serve zombies, so
    /// each list needs six entries when Player and Zombie are both on.
    /// </summary>
    public Hide[]       FxMoveList;
    public Hide[]       FxIdleList;

    private int         FloorNum;
    private int         BlockNum;
    private float       PlayerPosX;
    private Vector2     StartPos;
    private Vector2     EndPos;
    private float       IngTime;
    private float       InTime;
    private bool        bPlayerIn;

    /// <summary>
    /// Holds the zombie x positions kept on the previous call, used to tell a zombie that stayed
    /// put from one that moved.
    /// </summary>
    private List<float> ZombieOldPosX = new List<float>();
    private List<float> ZombiePosX = new List<float>();

    void Awake()
    {
        Tm = transform;
    }

    void Update()
    {
        InTime      += Time.deltaTime;
        IngTime     += Time.deltaTime;

        ItemKey_Check();
        run_ShowFxIn();
        run_ShowFxIng();
    }

    private void run_ShowFxIng()
    {
        if (!Fx_AreaIng)
        {
            return;
        }

        // Unlike zombies, the player is tested only against the rectangle, not against FloorNum.
        if (Player)
        {
            if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
            {
                Vector3 _pos = Manager.Instance.GetPlayerPos();
                _pos.y = Tm.position.y;

                // This is an exact float compare, so any change in the player's x counts as moving
                // and re-places the move effect on every such frame; while the player is still,
                // the idle effect is re-placed at most about once per second through IngTime.
                if (_pos.x == PlayerPosX)
                {
                    if (IngTime > 1)
                    {
                        PlayerPosX = _pos.x;

                        FxIdleList[0].gameObject.SetActive(true);
                        FxIdleList[0].transform.position = _pos;
                        FxIdleList[0].currentTime = 0;

                        IngTime = 0;
                    }
                }
                else
                {
                    PlayerPosX = _pos.x;
                    FxMoveList[0].gameObject.SetActive(true);
                    FxMoveList[0].transform.position        = _pos;
                    FxMoveList[0].currentTime = 0;
                }
            }
        }

        if (Zombie)
        {
            int ZombieCount = Manager.Instance.GetZombieCount();

            ZombiePosX.Clear();

            for (int i = 0; i < ZombieCount; ++i)
            {
                if (Manager.Instance.ZombieList[i].FloorNum == FloorNum)
                {
                    if (GetAreaEnter(Manager.Instance.GetZombiePos_Vector2(i)))
                    {
                        Vector3 _pos = Manager.Instance.ZombieList[i].Tm.position;
                        _pos.y = Tm.position.y;

                        // Zombies whose x lies within 0.1 of an already-kept x are merged so they
                        // share one effect; for example, zombies at 3.00, 3.05 and 5.0 keep [3.00,
                        // 5.0].
                        bool check = true;

                        for (int k = 0; k < ZombiePosX.Count; k++)
                        {
                            if (Info.Distance(ZombiePosX[k], _pos.x) < 0.1f)
                            {
                                check = false;
                            }
                        }

                        if (check)
                        {
                            ZombiePosX.Add(_pos.x);
                        }
                    }
                }
            }

            int _fxMaxCount = ZombiePosX.Count;

            // Caps the effects at five to match list indices 1 to 5; positions beyond the fifth
            // are still copied into ZombieOldPosX below.
            if (_fxMaxCount >= 6)
            {
                _fxMaxCount = 5;
            }

            int fxIdleIdx = 1;
            int fxMoveIdx = 1;

            for (int i = 0; i < _fxMaxCount; ++i)
            {
                Vector3 _pos = Tm.position;
                _pos.x = ZombiePosX[i];

                bool _check = false;

                for (int k = 0; k < ZombieOldPosX.Count; k++)
                {
                    if (Info.Distance(ZombieOldPosX[k], ZombiePosX[i]) < 0.1f)
                    {
                        _check = true;
                    }
                }

                // An x within 0.1 of any x from the previous call counts as standing still.
                // Continuing the example, if the last call kept [3.00], then 3.00 gets
                // FxIdleList[1] and 5.0 gets FxMoveList[1].
                if (_check)
                {
                    FxIdleList[fxIdleIdx].gameObject.SetActive(true);
                    FxIdleList[fxIdleIdx].transform.position = _pos;
                    FxIdleList[fxIdleIdx].currentTime         = 0;
                    fxIdleIdx += 1;
                }
                else
                {
                    FxMoveList[fxMoveIdx].gameObject.SetActive(true);
                    FxMoveList[fxMoveIdx].transform.position        = _pos;
                    FxMoveList[fxMoveIdx].currentTime = 0;
                    fxMoveIdx += 1;
                }
            }

            ZombieOldPosX.Clear();

            for (int i = 0; i < ZombiePosX.Count; ++i)
            {
                ZombieOldPosX.Add(ZombiePosX[i]);
            }
        }
    }

    private void run_ShowFxIn()
    {
        if (!Fx_AreaIn)
        {
            return;
        }

        // The edge test runs at most every 0.1 s, and InTime is reset below even when Player is
        // off.
        if (InTime > 0.1f)
        {
            if (Player)
            {
                if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
                {
                    // The water footstep sound is set on every check while the player is inside,
                    // but the entry effect spawns only when bPlayerIn flips to true.
                    Manager.Instance.SetFootSound(Sound.SOUNDMENU.run_Pc_Water);

                    Vector3 _pos = Manager.Instance.GetPlayerPos();
                    _pos.y = Tm.position.y;

                    if (!bPlayerIn)
                    {
                        PoolManager.Instance.Show_ObjectPool_Go(Fx_InName, _pos);
                        bPlayerIn = true;
                    }
                }
                else
                {
                    // Leaving spawns the same Fx_InName effect at the exit point and restores the
                    // normal footstep sound.
                    if (bPlayerIn)
                    {
                        Manager.Instance.SetFootSound(Sound.SOUNDMENU.run_Pc);
                        Vector3 _pos = Manager.Instance.GetPlayerPos();
                        _pos.y = Tm.position.y;
                        PoolManager.Instance.Show_ObjectPool_Go(Fx_InName, _pos);
                        bPlayerIn = false;
                    }
                }
            }

            InTime = 0;
        }
    }

    private void ItemKey_Check()
    {
        if (Manager.Instance.GetItemKey(EnumList.TRIGGERITEMKEY.Electric) > 0)
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        Area_Init();

        // Both timers start at 1, so after any positive deltaTime the first frame already passes
        // the 0.1 threshold and the strict greater-than-1 threshold.
        IngTime    = 1;
        InTime     = 1;

        FloorNum = Info.GetFloorNum(Tm.position.y);
        BlockNum = Manager.Instance.GetBlockNum(FloorNum, Tm.position.x);
    }

    void Area_Init()
    {
        Vector3 _size   = Coll_DamageArea.size;
        Vector3 _center = Coll_DamageArea.center;
        Vector2 _pos = new Vector2(Tm.position.x + _center.x, Tm.position.y + _center.y);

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
}
