/*
 * Reveals the menu's ending or close button objects; neither method hides them again.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public GameObject go_btn_Ending;
    public GameObject go_btn_Close;

    public void ShowBtnSceneEnding()
    {
        go_btn_Ending.SetActive(true);
    }

    public void ShowBtnSceneClose()
    {
        go_btn_Close.SetActive(true);
    }
}
