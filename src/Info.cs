/*
 * Stage constants and stateless helpers shared by the units and the Manager: box overlap, star bit
 * masks, child search by name, floor numbers from height, facing rotations and direction signs,
 * and item colours and image names.
 */
using UnityEngine;

/// <summary>
/// Game constants and small shared helpers.
/// </summary>
public static class Info
{
    /// <summary>
    /// A mutable static rather than a constant, so its value is shared by every reader and can
    /// change during play.
    /// </summary>
    public static bool AutoMove = true;

    public const float ZombieHideDist = 10f;
    public const int ItemMaxLv = 9;
    public const int HammerGunLoadAmount = 4;
    public const int AD_VideoTimeMinute_Reset = 10;
    /// <summary>
    /// Ten minutes, in seconds: 600.
    /// </summary>
    public const int AD_VideoTime_Reset = AD_VideoTimeMinute_Reset * 60;
    /// <summary>
    /// Each floor is 1.5 high, so y from 0 up to just under 1.5 is floor 0.
    /// </summary>
    public const float FloorHeight = 1.5f;
    public const float BlockSize = 10f;

    /// <summary>
    /// Seven colours, indexes 0 to 6; GetItemColor returns white for any other index.
    /// </summary>
    private static Color[] ItemColorList =
    {
        new Color(1f, 1f, 1f),
        new Color(0.5f, 0.8f, 1f),
        new Color(1f, 0.85f, 0.3f),
        new Color(1f, 0.5f, 0.2f),
        new Color(0.6f, 0.4f, 1f),
        new Color(1f, 0.3f, 0.3f),
        new Color(1f, 0.6f, 0f),
    };

    public static bool GetBoxColl(Vector2 _min1, Vector2 _max1, Vector2 _min2, Vector2 _max2)
    {
        // Uses strict comparisons, so boxes that only touch do not count: x ranges 0..1 and 1..2
        // give false.
        return _min1.x < _max2.x && _max1.x > _min2.x && _min1.y < _max2.y && _max1.y > _min2.y;
    }

    public static bool[] GetStar_bool(int _n)
    {
        bool[] _list = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            // Only the low three bits are read: 5 (binary 101) gives true, false, true.
            _list[i] = (_n & (1 << i)) != 0;
        }
        return _list;
    }

    public static Transform GetFindTm(string _name, Transform _tm)
    {
        // Depth-first: a child's whole subtree is searched before its next sibling, and _tm itself
        // is never matched.
        for (int i = 0; i < _tm.childCount; i++)
        {
            Transform _child = _tm.GetChild(i);
            if (_child.name == _name)
            {
                return _child;
            }

            Transform _find = GetFindTm(_name, _child);
            if (_find != null)
            {
                return _find;
            }
        }
        return null;
    }

    public static int GetFloorNum(float _y)
    {
        // Floor, not truncation, so y -0.5 gives floor -1 and y 3.0 gives floor 2.
        return (int)System.Math.Floor(_y / FloorHeight);
    }

    public static Quaternion GetRotationDir(EnumList.DIR _dir)
    {
        switch (_dir)
        {
            case EnumList.DIR.Left:
                // Left and Right turn -90 and +90 degrees about y; any other direction gives no
                // rotation.
                return Quaternion.Euler(0, -90, 0);
            case EnumList.DIR.Right:
                return Quaternion.Euler(0, 90, 0);
        }
        return Quaternion.identity;
    }

    public static int GetRaydirInt(EnumList.DIR _dir, bool _reverse)
    {
        int _n = 0;
        if (_dir == EnumList.DIR.Right)
        {
            _n = 1;
        }
        else if (_dir == EnumList.DIR.Left)
        {
            _n = -1;
        }
        // Right is 1 and Left is -1, negated when _reverse is set; any other direction gives 0.
        return _reverse ? -_n : _n;
    }

    public static float Distance(float _a, float _b)
    {
        return Mathf.Abs(_a - _b);
    }

    public static Color GetColor(float _r, float _g, float _b)
    {
        // Takes 0-255 channels: 255, 128, 0 gives about 1, 0.5, 0.
        return new Color(_r / 255f, _g / 255f, _b / 255f);
    }

    public static string GetItemImgName(EnumList.EQUIPWEAPON _type, int _n)
    {
        // Gun1 with 3 gives "img_Gun1_3".
        return "img_" + _type.ToString() + "_" + _n;
    }

    public static Color GetItemColor(int _n)
    {
        if (_n < 0 || _n >= ItemColorList.Length)
        {
            return Color.white;
        }
        return ItemColorList[_n];
    }

    /// <summary>
    /// Box of a unit standing at _pos: (min x, min y, max x, max y).
    /// </summary>
    public static Vector4 GetCollBox(Vector3 _pos, Vector2 _size)
    {
        // The box is centred on x and stands on y: position (2, 0) with size (1, 2) gives (1.5, 0,
        // 2.5, 2).
        return new Vector4(_pos.x - _size.x * 0.5f, _pos.y, _pos.x + _size.x * 0.5f, _pos.y + _size.y);
    }
}
