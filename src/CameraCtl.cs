/*
 * Camera trigger zone. While Info.AutoMove is on, each frame checks the player's position against
 * a rectangle taken from this object's BoxCollider. When the player is inside, Type decides
 * whether Manager attaches the camera or stops its movement.
 */
using UnityEngine;

public class CameraCtl : MonoBehaviour {

    public EnumList.CAMERACTL Type;
    Vector2 StartPos;
    Vector2 EndPos;

    void Update()
    {
        if (!Info.AutoMove)
            return;

        if(GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
        {
            switch (Type)
            {
                case EnumList.CAMERACTL.Start:
                    Manager.Instance.CameraAttach();
                    break;
                case EnumList.CAMERACTL.Stop:
                    Manager.Instance.CameraMoveStop();
                    break;

            }
        }
    }

    void OnEnable()
    {
        Area_Init();
    }

    void Area_Init()
    {
        Vector3 size = GetComponent<BoxCollider>().size;
        Vector3 center = GetComponent<BoxCollider>().center;

        // The zone is fixed when the object is enabled: the collider center is added to the
        // transform position, and half the size is spread to each side.
        Vector2 kk = new Vector2(this.transform.position.x+center.x, this.transform.position.y+ center.y);


        StartPos.x = kk.x - size.x * 0.5f;
        EndPos.x = kk.x + size.x * 0.5f;
        StartPos.y = kk.y - size.y * 0.5f;
        EndPos.y = kk.y + size.y * 0.5f;


        
    }

    public bool GetAreaEnter(Vector2 _pos)
    {
        // The comparisons are strict, so a point exactly on an edge counts as outside.
        if(StartPos.x< _pos.x && EndPos.x > _pos.x)
        {
            if(StartPos.y < _pos.y && EndPos.y > _pos.y)
            {
                return true;
            }
        }

        return false;
    }
}
