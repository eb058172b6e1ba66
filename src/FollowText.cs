/*
 * Moves its object to the UI-camera point that shows the same viewport spot as a world point seen
 * by the game camera. SetPos does this once; SetTarget makes LateUpdate repeat it every frame.
 * SetCamera_Init must run first, or the world point is used unchanged.
 */
using UnityEngine;

/// <summary>
/// Keeps a UI object over a world target: game camera viewport into the UI camera.
/// </summary>
public class FollowText : MonoBehaviour
{
    private Camera gameCamera;
    private Camera uiCamera;
    private Transform tm_Target;
    private float OffsetY;

    public void SetCamera_Init(Camera _gameCam, Camera _uiCam)
    {
        gameCamera = _gameCam;
        uiCamera = _uiCam;
    }

    public void SetTarget(Transform _tm, float _offsetY)
    {
        tm_Target = _tm;
        OffsetY = _offsetY;
    }

    public void SetPos(Vector3 _pos)
    {
        // Clearing the target stops LateUpdate from pulling the object back to an earlier target.
        tm_Target = null;
        transform.position = GetUiPos(_pos);
    }

    void LateUpdate()
    {
        if (tm_Target == null)
        {
            return;
        }

        transform.position = GetUiPos(tm_Target.position + new Vector3(0, OffsetY, 0));
    }

    Vector3 GetUiPos(Vector3 _pos)
    {
        if (gameCamera == null || uiCamera == null)
        {
            return _pos;
        }

        Vector3 _uiPos = uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(_pos));
        // Keeps the object's own depth, so only x and y follow the mapped point.
        _uiPos.z = transform.position.z;
        return _uiPos;
    }
}
