/*
 * Holds an Animator frozen on a chosen animation at a normalized time, even in edit mode, so poses
 * can be previewed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Editor_AniPlay : MonoBehaviour
{
	public Animator animator;
	
	public string PlayAniName;
	public float PlayTimePos;

	// Update is called once per frame
	void Update ()
	{
		if(PlayAniName.Length <= 1)
		{
			return;
		}
		
		setAnimationFrame(PlayAniName, 0, PlayTimePos);
	}

	void setAnimationFrame(string animationName, int layer, float normalizedAnimationTime)
	{
		if (animator != null)
		{
			// Zero speed keeps the manual Update from moving past PlayTimePos.
			animator.speed = 0.0f;
			animator.Play(animationName, layer, normalizedAnimationTime);
			animator.Update(Time.deltaTime);
		}
	}
}
