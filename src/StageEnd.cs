/*
 * Ends the stage once the player's position falls inside a rectangle built from this object's
 * BoxCollider. OnEnable rebuilds the rectangle and clears the latch. FixedUpdate then checks the
 * player each physics step. On the first entry it stops the game, marks the stage complete and
 * stops the camera, and it stays idle until the object is enabled again.
 */
using UnityEngine;

public class StageEnd : MonoBehaviour 
{
    private Vector2 StartPos;
    private Vector2 EndPos;
    private bool    bShow;

    void FixedUpdate()
    {
        // The latch limits the three Manager calls to one firing per enable.
        if (bShow)
        {
            return;
        }

        if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
        {
            bShow = true;

            Manager.Instance.GameStop();
            Manager.Instance.StageComplete();
            Manager.Instance.CameraMoveStop();
        }
    }

    void OnEnable()
    {
        bShow = false;

        Area_Init();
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
}
