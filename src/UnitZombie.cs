/*
 * Damage, OnElectricDamage and Kill lower the zombie's health, and Death runs when it reaches
 * zero. Death clears the registered events after firing them, so a zombie that is switched on
 * again needs its handlers added again. StunTime is only set by hits and counted down each frame.
 */
using UnityEngine;

/// <summary>
/// A zombie: full HP on enable, when it also joins the manager's list once; at 0 HP it calls its
/// death events once and turns off.
/// </summary>
public class UnitZombie : MonoBehaviour
{
    public Transform Tm;
    public Vector2 Size = new Vector2(0.6f, 1.2f);
    public int HpMax = 10;
    public int CurrentHp;
    public int FloorNum;

    private float StunTime;
    private Delegate_Void DeathEvent;

    void Awake()
    {
        Tm = transform;
    }

    void OnEnable()
    {
        // This also runs on every re-enable, so a reused zombie starts at full health; an HpMax
        // doubled by SetNamed stays doubled.
        CurrentHp = HpMax;
        FloorNum = Info.GetFloorNum(Tm.position.y);

        if (!Manager.Instance.ZombieList.Contains(this))
        {
            Manager.Instance.ZombieList.Add(this);
        }
    }

    void Update()
    {
        if (StunTime > 0)
        {
            StunTime -= Time.deltaTime;
        }
    }

    public void Damage(int _power, EnumList.DIR _dir, float _stunTime)
    {
        // A dead zombie ignores further hits, so Death cannot run twice from damage.
        if (CurrentHp <= 0)
        {
            return;
        }

        CurrentHp -= _power;
        // Each hit replaces the remaining stun time rather than adding to it.
        StunTime = _stunTime;

        if (CurrentHp <= 0)
        {
            Death();
        }
    }

    public void OnElectricDamage(int _power, float _stunTime)
    {
        Damage(_power, EnumList.DIR.None, _stunTime);
    }

    public void Kill()
    {
        if (CurrentHp <= 0)
        {
            return;
        }

        Death();
    }

    public void SetNamed()
    {
        // Both values are doubled, which keeps their ratio: HpMax 10 with CurrentHp 10 becomes 20
        // and 20, and a second call gives 40 and 40.
        HpMax *= 2;
        CurrentHp *= 2;
    }

    public void Event_AddDeath(Delegate_Void _event)
    {
        DeathEvent += _event;
    }

    private void Death()
    {
        CurrentHp = 0;

        // The handlers are taken and cleared before they are called, so each runs once, and any
        // handler added during or after the call applies only to a later death.
        Delegate_Void _event = DeathEvent;
        DeathEvent = null;
        if (_event != null)
        {
            _event();
        }

        gameObject.SetActive(false);
    }
}
