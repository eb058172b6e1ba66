/*
 * Stretches the object vertically by the screen's height-to-width ratio times Scale.y, keeping X
 * at 1. It computes once per enable in play mode and every frame in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ui_NguiScreenScale : MonoBehaviour {
    public Camera Cam;
    public Vector2 Scale;
    private float X;
    private float Y;
    private bool bInit;

    private void OnEnable() {
        bInit = false;
    }
	
	// Update is called once per frame
	private void Update() {
        if (Application.isPlaying == false) {
            bInit = false;
        }

        if (bInit == true) {
            return;
        }

        Pos_Update();
    }


    private void Pos_Update() {
        if (Cam == null) {
            Debug.LogError(" ui_NguiPos Cam Null");
            return;
        }

        bInit = true;

        X = 1;

        float height = Screen.height;   // 높이
        float width = Screen.width;     // 너비

        if (height <= 0 || width <= 0) {
            Debug.LogError("DEVIDE ZERO");
            return;
        }

        // On a 1920×1080 screen the ratio is 0.5625, so a Scale.y of 2 gives a Y scale of 1.125.
        Y = (height / width) * Scale.y;

        transform.localScale = new Vector3(X, Y, 1);
    }
}
