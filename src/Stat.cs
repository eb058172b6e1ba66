/*
 * Static balance formulas that map an item index, and usually a level, to a stat for guns, armor,
 * hammers, items, prices or level limits. No state is kept here. Each method is a switch over the
 * index, and unknown indices fall to zero or to a fixed default. Many formulas loop lv + 1 times,
 * so level 0 already counts as one step. A negative level skips those summing loops.
 */
using UnityEngine;

public class Stat : MonoBehaviour
{
    /// <summary>
    /// Returns two components per gun. Some cases sum a term for each level from 0 to lv, and
    /// others keep only the last pass of their loop.
    /// </summary>
    public static Vector2 GetGunPower(int _itemNum, int _lv)
    {
        int i = 0;

        int BarrelSize = 0;
        int BarrelCount = 0;

        Vector2 res = Vector2.zero;

        switch (_itemNum)
        {
            case 0://머신건
                    #region
                // The loop overwrites res on every pass, so only the last pass counts: res =
                // ((lv+1)*BarrelSize, (lv+1)*BarrelCount). At lv 3, BarrelCount = (int)1.0 + 2 = 3
                // and BarrelSize = 2, giving (8, 12). At lv 0 the result is (1, 2).
                BarrelCount = (int)((_lv+1)*0.25f) + 2;
                BarrelSize = BarrelCount - 1;
                if (BarrelSize <= 1)
                    BarrelSize = 1;
                i = 0;
                while (i < _lv + 1)
                {
                    res.x = ((i + 1) * BarrelSize);
                    res.y = (i + 1) * BarrelCount;

                    i++;
                }                
                break;
            #endregion

            case 1://스팀건
                    #region
                // x sums 1..lv+1 and y adds 2*(i+2) per level. At lv 2, x = 1+2+3 = 6 and y =
                // 4+6+8 = 18.
                for (i = 0; i < _lv + 1; i++)
                {
                    res.x += i + 1;
                    res.y += (i + 2) * 2;
                }
                break;
            #endregion

            case 2:
                // At lv 1, x = 2+4 = 6 and y = 6+9 = 15.
                for (i = 0; i < _lv + 1; i++)
                {
                    res.x += (i + 1) * 2;
                    res.y += (i + 2) * 3;
                }
                break;

            case 3://샷건

                // x grows linearly with level while y sums i+3. At lv 2 the result is (3, 3+4+5 =
                // 12).
                res.x = (_lv + 1);

                i = 0;
                for (i = 0; i < _lv + 1; i++)
                {
                    res.y += i + 3;
                }
                break;

            case 4://가우스
                    #region
                // Uses the same last-pass-wins loop as item 0 with a slower step. At lv 0,
                // BarrelCount is 1 and BarrelSize is 0, which the clamp raises to 1, so the result
                // is (1, 1). At lv 6, BarrelCount = (int)2.1 + 1 = 3 and BarrelSize = 2, giving
                // (14, 21).
                BarrelCount = (int)((_lv+1)*0.3f) + 1;


                BarrelSize = BarrelCount - 1;
                if (BarrelSize <= 1)
                    BarrelSize = 1;


                i = 0;
                while (i < _lv + 1)
                {
                    res.x = ((i + 1) * BarrelSize);
                    res.y = (i + 1) * BarrelCount;

                    i++;
                }
                break;
            #endregion

            case 5://용광로
                    #region
                // Each level adds a flat 30 plus a rising part. At lv 0 the result is (34, 40),
                // and lv 1 adds (36, 45) for a total of (70, 85).
                for (i = 0; i < _lv + 1; i++)
                {
                    res.x += 30 + (i + 2) * 2f;
                    res.y += 30 + (i + 2) * 5;
                }
                break;
            #endregion

            case 6://화염방사기
                    #region
                // At lv 3 the result is (4, 1+2+3+4 = 10).
                res.x = (_lv+1);

                i = 0;
                for (i = 0; i < _lv + 1; i++)
                {
                    res.y += (i + 1);
                }
                break;
                #endregion

        }

        // Indices outside 0–6 return the zero vector.
        return res;
    }

    /// <summary>
    /// Counts grow linearly with level. Items 0, 3 and 6 add a per-level step that itself rises
    /// through the truncated addTime.
    /// </summary>
    public static int GetGunBulletCount(int _itemNum, int _lv)
    {
        int addTime = 0;

        switch (_itemNum)
        {
            case 0://머신건
                // At lv 4, addTime = (int)1.5 = 1, so the count is 100 + 4*4 = 116.
                addTime = (int)((_lv + 1) * 0.3f);
                return 100 + _lv * (3+ addTime);
            case 1://스팀
                // Works out to 10 + 3*lv.
                addTime = _lv * 2;
                return 10 + _lv + addTime;
            case 2://이글
                return 25 + _lv * 5;
            case 3://샷건
                // At lv 6, addTime = (int)1.4 = 1, so the count is 20 + 6*4 = 44. Item 6 follows
                // the same steps from a base of 50, giving 74.
                addTime = (int)((_lv + 1) * 0.2f);
                return 20 + _lv * (3 + addTime);
            case 4://가우스
                return 40 + _lv * 3;
            case 5://용광로
                return 5 + _lv;
            case 6://화염방사기
                addTime = (int)((_lv + 1) * 0.2f);
                return 50 + _lv * (3 + addTime);
            default:
                return 0;
        }
    }

    /// <summary>
    /// Fixed values per index. Items 3 and 4, and any index outside 0–6, give 0.
    /// </summary>
    public static float GetGunStun(int _itemNum)//기절시간
    {

        switch (_itemNum)
        {
            case 0://머신건
                return 0.1f;
            case 1://스팀
                return 0.3f;
            case 2://이글
                return 0.3f;
            case 3://샷건
                return 0f;
            case 4://가우스
                return 0f;
            case 5://용광로
                return 0.3f;
            case 6://화염방사기
                return 0.7f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Fixed values per index. Any index outside 0–6 gives 0.
    /// </summary>
    public static float GetGunSpeed(int _itemNum)//계수가 빠를수록 빠르다.
    {
        switch (_itemNum)
        {
            case 0://머신건
                return 0.1f;
            case 1://스팀
                return 0.8f;
            case 2://이글
                return 0.4f;
            case 3://샷건
                return 0.3f;
            case 4://가우스
                return 0.2f;
            case 5://용광로
                return 2f;
            case 6://화염방사기
                return 0.1f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Items 0 and 2 depend on facing: Right gives 4 and any other direction gives 3. Item 5 leaves
    /// the switch through break and, like any unknown index, reaches the final return of 0.
    /// </summary>
    public static float GetGunDist(int _gunNum, EnumList.DIR _dir)
    {
        switch (_gunNum)
        {
            case 0://머신건
            case 2://이글
                    if(_dir == EnumList.DIR.Right)
                    return 4f;
                else
                    return 3f;
                

            case 1://스팀
                return 2.5f;

            case 3://샷건
                return 4f;
            case 4://가우스
                return 2f;
            case 5://용광로

                break;
            case 6://화염방사기
                return 2f;
        }

        
        return 0f;
    }

    /// <summary>
    /// Quadratic in level: item 0 at lv 3 gives 75 + 3*(5+3) = 99. Indices outside 0–4 return 0.
    /// </summary>
    public static int GetArmorHp(int _itemNum, int _lv)
    {
        int res = 0;


        switch (_itemNum)
        {
            case 0:
                return 75 + _lv * ( 5 + _lv);
            case 1:
                return 50 + _lv * (5 + _lv);
            case 2:
                return 100 + _lv * (15 + _lv);
            case 3:
                return 35 + _lv * (3 + _lv);
            case 4:
                return 60 + _lv * (4 + _lv);
            default:
                return res;
        }
    }

    /// <summary>
    /// Each case sums i + k for i = 0..lv, which equals (lv+1)*k + lv(lv+1)/2, with k = 6, 4, 4, 8,
    /// 5 for items 0–4. Item 0 at lv 2 gives 6+7+8 = 21. Other indices return 0.
    /// </summary>
    public static int GetArmorDef(int _itemNum, int _lv)
    {
        int i = 0;
        
        int res = 0;

        switch (_itemNum)
        {
            case 0:
                i = 0;
                for (; i < _lv + 1; i++)
                {
                    res += i + 6;
                }
                break;
            case 1:
                i = 0;
                for (; i < _lv + 1; i++)
                {
                    res += i+4;
                }
                break;
            case 2:
                i = 0;
                for (; i < _lv + 1; i++)
                {
                    res += i+4;
                }
                break;
            case 3:
                i = 0;
                for (; i < _lv + 1; i++)
                {
                    res += i+8;
                }
                break;
            case 4:
                i = 0;
                for (; i < _lv + 1; i++)
                {
                    res += i+5;
                }
                break;          
        
        }


        return res;
    }

    /// <summary>
    /// Items 0 and 4, and any index outside 0–4, give 0. Item 1 gives a flat 1, and items 2 and 3
    /// give lv + 1.
    /// </summary>
    public static int GetArmorEtcPower(int _itemNum, int _lv)
    {
        int res = 0;

        switch (_itemNum)
        {
            case 0:
                return 0;
            case 1://구급상자
                return 1;
            case 2://지뢰탐지기
                return _lv + 1;
            case 3://전투포
                return _lv + 1;
            case 4://소산대
                return 0;
        }

        return res;
    }

    /// <summary>
    /// Returns two components per hammer. Items 2 and 4 are simply (lv+1, lv+1), and any index
    /// outside 0–4 returns the zero vector.
    /// </summary>
    public static Vector2 GetHammerPower(int _itemNum, int _statLv)
    {


        int i = 0;
        float addY;
        float t;

        Vector2 res = Vector2.zero;

        switch (_itemNum)
        {
            case 0://문짝
                    #region
                // Sums 1..lv+1 on x and twice that on y, then adds a flat 2 to both. At lv 2, x =
                // 6 + 2 = 8 and y = 12 + 2 = 14.
                i = 0;
                while (i < _statLv + 1)
                {
                    res.x += (i + 1);
                    res.y += (i + 1) * 2;
                    i++;
                }
                res.x += 2;
                res.y += 2;
                break;
            #endregion

            case 2:
                res.x = _statLv + 1;
                res.y = _statLv + 1;
                break;

            case 1:
            case 3:
                #region
                // As in GetGunPower, the loop keeps only its last pass, so y = (lv+1)*addY. At lv
                // 6, addY = (int)1.4 + 1 = 2, giving (7, 14). At lv 0, addY is 1, giving (1, 1).
                res.x = _statLv + 1;
                addY = (int)((_statLv+1)*0.2f)+1;
                t = addY - 1;
                if (t <= 1)
                    t = 1;

                i = 0;
                while (i < _statLv + 1)
                {
                    res.y = ((i + 1) * addY);
                    i++;
                }
                break;
            #endregion

            case 4:
                res.x = _statLv+1;
                res.y = _statLv + 1;
                break;

            default:
                break;
        }


        return res;
    }

    /// <summary>
    /// Item 0 rises by 5 per level from 4, and items 1–4 rise by 3 from 3. At lv 2 these give 14
    /// and 9. Unknown indices give 0.
    /// </summary>
    public static int GetHammerDoorPower(int _itemNum, int _statLv)
    {

        int res = 0;

        switch (_itemNum)
        {
            case 0://문짝
                res = _statLv * 5 + 4;
                break;
            case 1:
                res = _statLv * 3+3;
                break;
            case 2:
                res = _statLv * 3 + 3;
                break;
            case 3:
                res = _statLv * 3 + 3;
                break;
            case 4:
                res = 3 + _statLv * 3;
                break;
        }

        return res;
    }

    /// <summary>
    /// Items 0 and 4, and unknown indices, give 0. Items 1 and 3 give a flat 1, and item 2 gives lv
    /// + 1.
    /// </summary>
    public static int GetHammerEtcPower(int _itemNum, int _statLv)
    {

        int res = 0;



        switch (_itemNum)
        {
            case 0://문짝
                return 0;
            case 1://대형해머
                return 1;
            case 2://2단해머
                return _statLv + 1;
            case 3://미사일
                res= 1;
                break;
            case 4://플라즈마해머
                    return 0;
        }

        return res;
    }

    /// <summary>
    /// Every index, listed or not, returns 1.
    /// </summary>
    public static float GetHammerExtent(int _itemNum)
    {

        switch (_itemNum)
        {
            case 0://문짝
                return 1f;
            case 1://대형해머
                return 1f;
            case 2://2단해머
                return 1f;
            case 3://미사일
                return 1f;
            case 4://플라즈마해머
                return 1f;


            default:
                return 1f;
        }
    }

    /// <summary>
    /// Items 0–4 return 2, and any other index returns 1.
    /// </summary>
    public static float GetHammerStun(int _itemNum)
    {
        switch (_itemNum)
        {
            case 0://문짝
                return 2f;
            case 1://대형해머
                return 2f;
            case 2://2단해머
                return 2f;
            case 3://미사일
                return 2f;
            case 4://플라즈마해머
                return 2f;

            default:
                return 1f;
        }
    }

    /// <summary>
    /// Every index returns 1.
    /// </summary>
    public static float GetHammerDelay(int _itemNum)
    {
        switch (_itemNum)
        {
            case 0://문짝
                return 1f;
            case 1://대형해머
                return 1f;
            case 2://2단해머
                return 1f;
            case 3://미사일
                return 1f;
            case 4://플라즈마해머
                return 1f;

            default:
                return 1f;
        }
    }

    /// <summary>
    /// Items 0 and 1 are linear in level. Items 2 and 3 sum a term per level: at lv 1, item 2 gives
    /// (20+30, 60+90) = (50, 150) and item 3 gives (1+2, 4+6) = (3, 10). Other indices return the
    /// zero vector.
    /// </summary>
    public static Vector2 GetItemPower(int _itemNum, int _lv)
    {

        Vector2 res = Vector2.zero;

        int i = 0;

        switch (_itemNum)
        {
            case 0:
                res.x = 10 + _lv * 5;
                res.y = 15 + _lv * 5;
                break;
            case 1:
                res.x = 15 + _lv * 5;
                res.y = 20 + _lv * 5;
                break;
            case 2:
                for (i = 0; i < _lv+1; i++)
                {
                    res.x += (i+2) * 10;
                    res.y += (i+2) * 30;
                }
                break;
            case 3:
                for (i = 0; i < _lv+1; i++)
                {
                    res.x += i + 1;
                    res.y += (i+2)*2;
                }
                break;

        }


        return res;
    }

    /// <summary>
    /// The level argument is not read. Only the index picks 15 or 20, and unknown indices give 0.
    /// </summary>
    public static int GetItemTime(int _itemNum, int _lv)
    {
        int res = 0;

        switch (_itemNum)
        {
            case 0:
                res = 15;
                break;
            case 1:
                res = 15;
                break;
            case 2:
                res = 20;
                break;
            case 3:
                res = 15;
                break;
        }

        return res;
    }

    /// <summary>
    /// Items 0–3 all give lv + 2, and other indices give 0.
    /// </summary>
    public static int GetItemEtc(int _itemNum, int _lv)
    {
        int res = 0;

        switch (_itemNum)
        {
            case 0:
                res = _lv + 2;
                break;
            case 1:
                res = _lv + 2;
                break;
            case 2:
                res = _lv + 2;
                break;
            case 3:
                res = _lv + 2;
                break;
        }

        return res;
    }

    /// <summary>
    /// Starts at lv + 1 and lets a few combinations of inventory type, item and upgrade type
    /// override it. Branches with only empty or default cases keep lv + 1. For inventory types
    /// other than 4 the result is capped at 9: weapon item 5 with upgrade type 1 computes 10 at lv
    /// 0 and is capped to 9, while item 1 with upgrade type 1 at lv 3 costs 8.
    /// </summary>
    public static int GetPrice(int _invenType, int _itemNum, int _upgreadType, int _lv)
    {
        int res = _lv + 1;


        switch (_invenType)
        {
            case 0://무기
            case 1://강화
                switch (_itemNum)
                {
                    case 0://머신건
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;

                    case 1://스팀건
                        switch (_upgreadType)
                        {
                            case 0:
                                break;
                            case 1:
                                res = _lv * 2 + 2;
                                break;
                        }
                        break;

                    case 2://이글
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;

                    case 3://샷건
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;
                    case 4://가우스
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;
                    case 5://용광로
                        switch (_upgreadType)
                        {
                            case 0:
                                res = _lv * 2 + 5;
                                break;
                            case 1:
                                res = _lv * 2 + 10;
                                break;
                        }
                        break;
                    case 6://화염
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;
                }
                break;
            // Type 2 keeps the default lv + 1 before the cap.
            case 2://아머
                
                break;
            case 3://해머
                switch (_itemNum)
                {
                    case 0://문짝
                        switch (_upgreadType)
                        {
                            default:
                                break;
                        }
                        break;
                    case 1://대형해머
                        switch (_upgreadType)
                        {
                            case 0:
                                break;
                            case 1:
                                res = _lv * 2 + 2;
                                break;
                        }
                        break;
                    case 2://2단해머
                        switch (_upgreadType)
                        {
                            case 0:
                                break;
                            case 1:
                                res = _lv * 2 + 2;
                                break;
                        }
                        break;
                    case 3://미사일
                        switch (_upgreadType)
                        {
                            case 0:
                                break;
                            case 1:
                                res = _lv * 2 + 2;
                                break;
                        }
                        break;
                    case 4://플라즈마
                        switch (_upgreadType)
                        {
                            case 0:
                                break;
                            case 1:
                                res = _lv * 2 + 2;
                                break;
                        }
                        break;
                }
                break;
            case 4://아이템
                // Type 4 prices scale with level and skip the cap: item 0 at lv 2 costs 30. Items
                // 3 and 4, and unknown items, keep lv + 1.
                switch (_itemNum)
                {
                   
                    case 0://구급상자
                        res = 10 * (_lv+1);
                        break;
                    case 1://지뢰
                        res = 10 * (_lv + 1);
                        break;
                    case 2://펄스
                        res = 5 * (_lv + 1);
                        break;
                    case 3://pc
                        break;
                    case 4:
                        break;


                }
                break;

        }


        if(_invenType!=4)
            if (res > 9)
                res = 9;

        return res;
    }

    /// <summary>
    /// For types other than 4, the result is the level itself plus 2 for armor item 1 and hammer
    /// item 3. It is then capped at Info.ItemMaxLv. Weapon and upgrade types add nothing.
    /// </summary>
    public static int GetLvExp(int _invenType, int _itemNum, int _lv)
    {

        // Inventory type 4 returns Info.ItemMaxLv immediately, whatever the item or level.
        if (_invenType == 4)
            return Info.ItemMaxLv;//아이템
        
        int res = _lv;//기본값


        switch (_invenType)
        {
            case 0://무기
            case 1://강화
                switch (_itemNum)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;

                    case 5://용광로
                        break;

                    case 6:
                        break;

                    
                }
                break;
            case 2://아머
                switch (_itemNum)
                {
                    case 0:
                        break;
                    case 1:
                        res += 2;
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }
                break;
            case 3://해머
                switch (_itemNum)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        res += 2;
                        break;
                    
                }
                break;
            case 4://아이템
                switch (_itemNum)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        return Info.ItemMaxLv;
                    default:
                        break;
                }
                break;

        }

        if (res > Info.ItemMaxLv)
            res = Info.ItemMaxLv;

        return res;
    }
}
