/*
 * A kill box that, while enabled, checks every frame whether its 2D box overlaps any zombie's box
 * and passes each overlapping index to ZombieDamageKill. OnDeathCollBox enables it for a given
 * number of seconds, after which it disables itself.
 */
using UnityEngine;

public class DeathCollBox : MonoBehaviour
{
	public EnumList.AXIS X;
	public EnumList.AXIS Y = EnumList.AXIS.Y;
	
	Vector2 AttackBoxSize;
	
	float ShowTime;
	float EndTime;
	


	// Update is called once per frame
	void Update ()
	{
		ShowTime += Time.deltaTime;
		if(ShowTime > EndTime)
		{
			Active(false);
			return;
		}
		
		run_CollCheck();
	}

	public void Active(bool _state)
	{
		this.enabled = _state;
	}

	public void OnDeathCollBox(float _time)
	{
		ShowTime = 0;
		EndTime = _time;
		Active(true);
	}
	
	void OnEnable()
	{
		// Half extents are recomputed on each enable from the collider axes chosen by X and Y.
		Vector3 size = GetComponent<BoxCollider>().size;
		AttackBoxSize.x = size[(int)X] * 0.5f;
		AttackBoxSize.y = size[(int)Y] * 0.5f;
	}
	
	void run_CollCheck()
	{
		Vector2 pos2 = transform.position;
		Vector2 minPos = new Vector2( pos2.x - AttackBoxSize.x, pos2.y - AttackBoxSize.y );
		Vector2 maxPos = new Vector2( pos2.x + AttackBoxSize.x, pos2.y + AttackBoxSize.y );
		
		int count = Manager.Instance.GetZombieCount();
		for(int i=0; i<count; ++i)
		{
			Vector4 box2size = Manager.Instance.GetZombieCollBoxSize(i);
			if(Info.GetBoxColl(minPos, maxPos, new Vector2(box2size.x,box2size.y), new Vector2(box2size.z,box2size.w) ))
			{
				Manager.Instance.ZombieDamageKill(i);
			}
		}
	}
}
