/*
 * Hides its own GameObject whenever it is enabled with Show false.
 */
using UnityEngine;

public class Trigger_CashBox : MonoBehaviour 
{
    public bool Show;

    void OnEnable()
    {
        if (!Show)
        {
            gameObject.SetActive(false);    
        }
    }
}
