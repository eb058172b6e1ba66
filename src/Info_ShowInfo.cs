using UnityEngine;

/// <summary>
/// The animation a ShowPlay plays.
/// </summary>
public class Info_ShowInfo : MonoBehaviour
{
    public string AniName;
}
