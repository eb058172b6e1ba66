using UnityEngine;

/// <summary>
/// A talk icon over a target; its tail side follows the direction.
/// </summary>
public class SpeechBubble : MonoBehaviour
{
    public UISprite img_Talk;
    public FollowText sc_FollowText;

    public void Show(EnumList.DIR _dir, EnumList.TALK _talk, Transform _target, float _height)
    {
        if (sc_FollowText == null)
        {
            sc_FollowText = GetComponent<FollowText>();
        }

        img_Talk.spriteName = _talk.ToString();

        // The bubble is mirrored to put its tail on that side; the icon is mirrored back to stay readable.
        Vector3 _scale = new Vector3(_dir == EnumList.DIR.Left ? -1 : 1, _dir == EnumList.DIR.Down ? -1 : 1, 1);
        transform.localScale = _scale;
        img_Talk.transform.localScale = _scale;

        sc_FollowText.SetTarget(_target, _height);
        gameObject.SetActive(true);
    }
}
