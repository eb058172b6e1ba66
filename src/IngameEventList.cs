using UnityEngine;

/// <summary>
/// The objects an in-game event turns on.
/// </summary>
public class IngameEventList : MonoBehaviour
{
    public GameObject[] go_EventList;
}
