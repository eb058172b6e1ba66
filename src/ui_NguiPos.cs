/*
 * Pins a UI object to a fractional screen position through Cam, and can shrink it on screens wider
 * than a locked aspect. In play mode, Pos_Update runs on the first Update after enabling and bInit
 * then skips it. In edit mode, bInit is cleared every frame, so position and scale follow the
 * editor view continuously.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ui_NguiPos : MonoBehaviour {
    public Camera Cam;
    public Vector2 Pos;
    public float PosZ;
    public bool ScreenSizeActive;                  // ui 사이즈 조절

    // 16:9 비율 외에는 div 가 조금 된다.
    // 하단부
    public float EtcResolution_AddPosValue = 0.02f;

    /// <summary>
    /// Upper bound on the scale factor ScreenSize_Update may apply.
    /// </summary>
    public float LimitSizeUp = 1;
    public float ScreenSize_Lock = 1.7777f;    // 화면 비율 고정 (계산 후 UI 가 받아 옴)
    private float Height = 1f;
    private float Width = 1f;

    private float X;
    private float Y;
    private bool bInit;


    private void Update() {
        if (Application.isPlaying == false) {

            bInit = false;

            if (ScreenSizeActive) {
                ScreenSize_Update();
            }
            else {
                transform.localScale = Vector3.one;
            }
        }


        if (bInit == true) {
            return;
        }

        Pos_Update();
    }


    private void OnEnable() {
        // ngui 는 UI 씬이동시 카메라 바로 붙지 않아 온에나블 후 포지션 다시 잡아줌.
        bInit = false;

        if (ScreenSizeActive) {
            ScreenSize_Update();
        }
        else {
            transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// The scale is ScreenSize_Lock divided by width/height, capped at LimitSizeUp. A 2:1 screen
    /// gives 1.7777 / 2 ≈ 0.889. A 4:3 screen gives about 1.333, which is capped to 1, so only
    /// screens wider than the lock shrink.
    /// </summary>
    private void ScreenSize_Update() {
        Height = Screen.height; // 높이
        Width = Screen.width;   // 너비

        if(Height <= 0 || Width <= 0) {
            return;
        }
        
        float Ratio = Width / Height;               // 1.0 ~ 1.8  정도로 반환

        if (Ratio <= 0) {
            Debug.LogError("DIVIDE ZERO");
            return;
        }

        float SetRatio = ScreenSize_Lock / Ratio;

        if (SetRatio > LimitSizeUp) {
            SetRatio = LimitSizeUp;
        }

        transform.localScale = new Vector3(SetRatio, SetRatio, SetRatio);
    }


    // 외부에서 수정 될 수 있기 때문에 Update 에서 계산
    private void Pos_Update() {
        if (Cam == null) {
            Debug.LogError(" ui_NguiPos Cam Null");
            return;
        }

        Height = Screen.height;
        Width = Screen.width;

        if (Height <= 0 || Width <= 0) {
            Debug.LogError("DIVIDE ZERO");
            return;
        }

        // screenHeight / screenWidth 
        //  16:09 = 0.5625    18:09 = 0.5  19:09 = 0.47   20:09 = 0.45
        // 4:3 = 0.75   5:4 = 0.8   16:10 = 0.625
        float _screenRatio = Height / Width;
        float _screenRatioAddPos = 0;

        // Below 0.5, meaning wider than 18:9, anchors exactly at the left (0) or right (1) edge
        // are pulled inward by EtcResolution_AddPosValue. On a 2400 px wide screen, 0.02 moves
        // them 48 px; other x values are untouched.
        if (_screenRatio < 0.5f) {
            if (Pos.x == 0) {
                _screenRatioAddPos = EtcResolution_AddPosValue;
            }
            else if (Pos.x == 1) {
                _screenRatioAddPos = -EtcResolution_AddPosValue;
            }
        }


        bInit = true;
        // Pos is a fraction of the screen, so (0.5, 0.5) is the centre. PosZ is passed as the
        // camera distance for ScreenToWorldPoint.
        X = (Width * (Pos.x + _screenRatioAddPos));
        Y = (Height * Pos.y);
        transform.position = Cam.ScreenToWorldPoint(new Vector3(X, Y, PosZ));
    }
}
