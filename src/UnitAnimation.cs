using UnityEngine;

/// <summary>
/// Plays a unit's animation states by name on its Animator.
/// </summary>
public class UnitAnimation : MonoBehaviour
{
    public Animator animator;

    public void Play(EnumList.ANIMATIONLIST _ani, int _layer, float _time)
    {
        animator.Play(_ani.ToString(), _layer, _time);
    }

    public void Play(string _name)
    {
        animator.Play(_name);
    }

    public void CutscenePlay(string _name)
    {
        animator.Play(_name, 0, 0f);
    }
}
