/*
 * Electric hazard that, each physics step, hurts the player and shocks zombies standing inside its
 * collider rectangle on the same floor. OnEnable fixes the rectangle, the floor and the damage.
 * FixedUpdate first ticks a cooldown and switches the object off once the player holds an Electric
 * item key, then applies damage.
 */
using UnityEngine;

public class Trigger_Damage : MonoBehaviour 
{
    public enum TYPE
    {
        Electric,
    }

    private Transform Tm;
    public TYPE      Type;
    public BoxCollider  Coll_DamageArea;
    public string       Fx_DamageName;

    private int     Power;
    private Vector2 StartPos;
    private Vector2 EndPos;
    private float   DamageTime;
    private int     FloorNum;

    void Awake()
    {
        Tm = transform;
    }

    void FixedUpdate()
    {
        DamageTime -= Time.deltaTime;

        ItemKey_Check();

        // ItemKey_Check may have just deactivated the object; this return skips the rest of the
        // step in that case.
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (FloorNum == Manager.Instance.GetPlayerFloorNum())
        {
            if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
            {
                // After a hit DamageTime is 0.01. With any fixed step longer than 0.01 s, the next
                // step's decrement takes it below zero again, so the player is hit on every step
                // spent inside.
                if (DamageTime < 0)
                {
                    Manager.Instance.Damage(Power, EnumList.DIR.Right);
                    PoolManager.Instance.Show_ObjectPool_Go(Fx_DamageName, Manager.Instance.GetPlayerPos());
                    DamageTime  = 0.01f;
                }
            }
        }

        int ZombieCount = Manager.Instance.GetZombieCount();

        // Zombies have no cooldown: each one on this floor inside the rectangle receives
        // OnElectricDamage(0, 0.5f) on every step.
        for (int i = 0; i < ZombieCount; ++i)
        {
            if (FloorNum == Manager.Instance.ZombieList[i].FloorNum)
            {
                if (GetAreaEnter(Manager.Instance.GetZombiePos_Vector2(i)))
                {
                    Manager.Instance.ZombieList[i].OnElectricDamage(0, 0.5f);
                }
            }
        }
    }

    private bool GetTriggerEnter(int _floor, Vector2 _pos)
    {
        if (FloorNum == _floor)
        {
            if (GetAreaEnter(_pos))
            {
                return true;
            }
        }
        return false;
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

        DamageTime  = 0;
        // Example: max HP 100 and Def 5 give (int)(100 * 0.3) + 5 = 35; this is recomputed each
        // time the object is enabled.
        Power       = (int)(Manager.Instance.GetPlayerHpMax() * 0.3f) + Manager.Instance.sc_Player.Def;
        FloorNum    = Info.GetFloorNum(Tm.position.y);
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
