using UnityEngine;


/// <summary>
/// Countdown label that ticks once per whole second and hides itself at zero.
/// </summary>
public class ui_IngameTimer : MonoBehaviour {
    public UILabel Label_Time;
    private float Timer;
    private float Cut;

    private bool bStart;

    private void Update() {
        if (bStart == false)
        {
            return;
        }

        Timer -= Time.deltaTime;

        // Plays the tick and refreshes the label only when the ceiling of the remaining time drops
        // below the last shown value.
        if (Cut > Mathf.Ceil(Timer)) {
            Sound.Instance.Play(Sound.SOUNDMENU.ui_Count);
            Cut = Mathf.Ceil(Timer);
            Label_Time.text = Timer.ToString("F0");
        }

        if (Timer <= 0) {
            gameObject.SetActive(false);
        }
    }

    public void OnStart(float _time) {
        bStart = true;

        // Starting 0.1 s short keeps the starting number on screen for almost a full second; 3
        // starts at 2.9 and first ticks to 2 after 0.9 s.
        Timer = _time - 0.1f;
        Cut = _time;

        Label_Time.text = ((int)_time).ToString();
        gameObject.SetActive(true);
        Sound.Instance.Play(Sound.SOUNDMENU.ui_Count);
    }
}
