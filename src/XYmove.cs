/*
 * Moves an object along a timed arc relative to its parent. Each time it is enabled it jumps back
 * to the parent's origin, randomizes its horizontal and vertical power around Power, and picks a
 * side from its world x. Each frame x grows with elapsed time and y follows MoveCurve.
 */
using UnityEngine;


public class XYmove : MonoBehaviour {
    public EnumList.DIR Dir = EnumList.DIR.Right;

    public Vector2 Power = new Vector2(1f, 1f);
    public AnimationCurve MoveCurve;

    private float MoveTime;
    private float PowerX;
    private float PowerY;


    private void OnEnable() {
        MoveTime = 0;
        transform.localPosition = Vector3.zero;

        // The int overload of Random.Range excludes its upper bound, so with Power.x = 1 the
        // horizontal power falls between -49 and 50.
        PowerX = Random.Range(-50, 50) + Power.x;
        PowerY = Random.Range(-30, 30) + Power.y;

        if (transform.position.x > -5) {
            Dir = EnumList.DIR.Right;
        }
        else {
            Dir = EnumList.DIR.Left;
        }
    }


    private void Update() {
        run_Move();
    }


    private void run_Move() {
        MoveTime += Time.deltaTime;

        int _dir = Info.GetRaydirInt(Dir, false);
        float _curve = MoveCurve.Evaluate(MoveTime);

        transform.localPosition = new Vector3(MoveTime * PowerX * _dir, _curve * PowerY, 0f);
    }
}
