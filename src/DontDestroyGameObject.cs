/*
 * Once started, this object persists across scene loads.
 */
using UnityEngine;

public class DontDestroyGameObject : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
