using UnityEngine;

/// <summary>
/// A companion unit; it turns off when its HP runs out.
/// </summary>
public class UnitNpc : MonoBehaviour
{
    public EnumList.NPCTYPE Type;
    public Transform Tm;
    public Vector2 Size = new Vector2(0.6f, 1.2f);
    public int Hp = 10;

    void Awake()
    {
        Tm = transform;
    }

    public void Damage(int _power, EnumList.DIR _dir)
    {
        Hp -= _power;

        if (Hp <= 0)
        {
            Hp = 0;
            gameObject.SetActive(false);
        }
    }
}
