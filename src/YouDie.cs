/*
 * Runs the death screen. Show activates the object, resets the reveal state and records the stage
 * through Firebase, with a user property and event that depend on login. Update then reveals two
 * parts in turn, spaced by ShowTime delays measured with NGUI's RealTime: first the win panel,
 * which also stops the game through Manager, then the menu button. btn_GoMenu sets the time scale
 * back to 1 before returning to the menu.
 */
using UnityEngine;
using Firebase.Analytics;


public class YouDie : MonoBehaviour {
    public GameObject go_btn_GoMenu;
    public GameObject go_Win;
    private float OpenTime;
    private float[] ShowTime = { 1.5f, 1.5f };    // 위 UI 차례 출력 딜레이 타임
    private bool bStop;
    private int ShowNum;
    private bool[] ShowState = new bool[2];


    public void Show() {
        gameObject.SetActive(true);
        Init();

        if (PlatformManager.Instance.GetLogin()) {
            FirebaseAnalytics.SetUserProperty("Login_Die", Manager.Instance.GetCurrentStageNum().ToString());

            // Only stage levels 0 to 3 set a per-level property; any other level still sets the
            // general Login_Die property above.
            switch (Manager.Instance.GetStageLv()) {
                case 0:
                    FirebaseAnalytics.SetUserProperty("Login_Die_Lv0", Manager.Instance.GetCurrentStageNum().ToString());
                    break;
                case 1:
                    FirebaseAnalytics.SetUserProperty("Login_Die_Lv1", Manager.Instance.GetCurrentStageNum().ToString());
                    break;
                case 2:
                    FirebaseAnalytics.SetUserProperty("Login_Die_Lv2", Manager.Instance.GetCurrentStageNum().ToString());
                    break;
                case 3:
                    FirebaseAnalytics.SetUserProperty("Login_Die_Lv3", Manager.Instance.GetCurrentStageNum().ToString());
                    break;
            }


            FirebaseAnalytics.LogEvent(
              "Die_Lv_GoogleLogin",
              new Parameter[] {
        new Parameter(
          "Level_",
          Manager.Instance.GetStageLv()
        ),

        new Parameter(
          "Stage",
          Manager.Instance.GetCurrentStageNum()
        ), 
            }
          );
        }
        else {
            FirebaseAnalytics.LogEvent(
              "Die_Lv_Crack",
              new Parameter[] {
        new Parameter(
          "Level_",
          Manager.Instance.GetStageLv()
        ),

        new Parameter(
          "Stage",
          Manager.Instance.GetCurrentStageNum()
        ),
            }
          );
        }
    }


    private void Init() {
        bStop = false;
        OpenTime = 0;
        ShowNum = 0;

        go_btn_GoMenu.SetActive(false);
        go_Win.SetActive(false);

        for(int i = 0; i < ShowTime.Length; i++) {
            ShowState[i] = false;
        }
    }


    private void Update() {
        if (bStop == true) {
            return;
        }

        // RealTime is used rather than Time, so the reveal countdown keeps running after Show(0)
        // changes the time scale.
        OpenTime += RealTime.deltaTime;

        // With ShowTime {1.5, 1.5}, the win panel appears once OpenTime passes 1.5 s, the timer
        // restarts, and the menu button appears 1.5 s later. ShowNum reaching 2 sets bStop, so
        // ShowTime is never indexed past its end.
        if (OpenTime > ShowTime[ShowNum]) {
            Show(ShowNum, true);
            OpenTime = 0;
            ShowNum += 1;

            if (ShowNum >= ShowTime.Length) {
                bStop = true;
            }
        }
    }

    
    /// <summary>
    /// This private overload is distinct from the public Show(). Case 0 also calls GameStop and
    /// OnTimeScale, so the button stage that follows depends on the RealTime counter.
    /// </summary>
    private void Show(int _n, bool _state) {
        switch (_n) {
            case 0:
                go_Win.SetActive(_state);
                Manager.Instance.GameStop();

                Manager.Instance.OnTimeScale(-0.1f);
                break;
            case 1:
                go_btn_GoMenu.SetActive(_state);
                break;
        }
    }


    public void btn_GoMenu() {
        // The time scale changed when the win panel appeared is restored before the menu is
        // loaded.
        Manager.Instance.OnTimeScale(1);
        Manager.Instance.btn_GoMenu();
    }
}
