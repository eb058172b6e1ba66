using UnityEngine;

public class ChrList : MonoBehaviour
{
    public GameObject[] go_ChrList;

    // Shows only character _n; -1 shows none.
    public void NoPlayChr_Hide(int _n)
    {
        for (int i = 0; i < go_ChrList.Length; i++)
        {
            go_ChrList[i].SetActive(i == _n);
        }
    }
}
