/*
 * Base for area triggers: it caches the transform in Awake and turns Coll_TriggerArea into an
 * axis-aligned rectangle that subclasses test positions against; Area_Init reads Tm, so it must
 * run after Awake.
 */
using UnityEngine;

public class TriggerBase : MonoBehaviour 
{
    public BoxCollider Coll_TriggerArea;
    protected Vector2 StartPos;
    protected Vector2 EndPos;
    protected int    FloorNum;
    protected Transform Tm;

    void Awake()
    {
        Tm = transform;
    }

    protected void Area_Init()
    {
        Vector3 _size   = Coll_TriggerArea.size;
        Vector3 _center = Coll_TriggerArea.center;
        // Example: position (10, 3), center (0, 0.5) and size (2, 1) give x from 9 to 11 and y
        // from 3 to 4; size and center are used unscaled.
        Vector2 _pos = new Vector2(Tm.position.x + _center.x, Tm.position.y + _center.y);

        StartPos.x  = _pos.x - _size.x * 0.5f;
        EndPos.x    = _pos.x + _size.x * 0.5f;
        StartPos.y  = _pos.y - _size.y * 0.5f;
        EndPos.y    = _pos.y + _size.y * 0.5f;
    }

    protected bool GetAreaEnter(Vector2 _pos)
    {
        // The comparisons are strict, so a point lying exactly on an edge counts as outside.
        if (StartPos.x < _pos.x && EndPos.x > _pos.x && StartPos.y < _pos.y && EndPos.y > _pos.y)
        {
            return true;
        }
        return false;
    }
}
