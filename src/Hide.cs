using UnityEngine;

/// <summary>
/// Turns its object off HideTime seconds after currentTime was last reset.
/// </summary>
public class Hide : MonoBehaviour
{
    public float HideTime = 1;
    public float currentTime;

    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime > HideTime)
        {
            gameObject.SetActive(false);
        }
    }
}
