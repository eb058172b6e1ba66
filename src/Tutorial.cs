/*
 * Closes the third tutorial page (index 2 of go_TutoList) by deactivating it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject[] go_TutoList;

    public void btn_CloseTuto_2()
    {
        go_TutoList[2].SetActive(false);
    }
}
