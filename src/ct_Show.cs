/*
 * Counts time from enable, with the time scale reset to 1 at that point; half a second before
 * ShowTime it calls Manager.OnTimeScale(-0.1f) once, and after ShowTime it shows the ending or
 * close button once through sc_Menu, picked by Ending.
 */
using UnityEngine;


public class ct_Show : MonoBehaviour
{
    public float ShowTime;
    private float CurrentShowTime;
    private bool bShow = true;
    private bool bCloseBtn = false;
    public bool Ending;
    public Menu sc_Menu;

    void OnEnable()
    {
        bShow = true;
        bCloseBtn = false;
        CurrentShowTime = 0;

        Time.timeScale = 1;
    }

    
    void Update()
    {
        //현재 시간 체크
        CurrentShowTime += Time.deltaTime;

        //슬로우 타임
        if (bShow && CurrentShowTime > ShowTime - 0.5f)
        {
            // Example: ShowTime 3 calls OnTimeScale at 2.5 s and shows the button at 3 s.
            bShow = false;            
            Manager.Instance.OnTimeScale(-0.1f);
        }

        //닫기 버튼 보이기
        if (!bCloseBtn && CurrentShowTime > ShowTime)
        {
            bCloseBtn = true;
            if (Ending)
            {
                sc_Menu.ShowBtnSceneEnding();
            }
            else
            {
                sc_Menu.ShowBtnSceneClose();
            }
        }
    }
}
