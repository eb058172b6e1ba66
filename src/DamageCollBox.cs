/*
 * A timed damage box. Set arms it with a delay and a power range, Update counts down that delay,
 * and OnHit then tests this object's 2D box once against the player and NPCs, or against zombies,
 * through Manager, depending on TargetType. The box's half extents come from the BoxCollider when
 * it is enabled.
 */
using UnityEngine;

public class DamageCollBox : MonoBehaviour
{
	public EnumList.AXIS X;
	public EnumList.AXIS Y = EnumList.AXIS.Y;

	public EnumList.UNITTYPE TargetType;
	public int[] Power = new int[2];
	
	Vector2 AttackBoxSize;
	
	float ShowTime;
	float EndTime;
	
	bool bHit;

	
	void Update ()
	{
		// Dist is negative when the box lies left of the player; for example, box x 2, player x 20
		// and hide distance 10 give -18, which deactivates the object.
		float Dist = GetDist( Manager.Instance.GetPlayerPosX() );
		if( Dist < -Info.ZombieHideDist ){
			gameObject.SetActive( false );
		}
		
		// bHit limits the hit to once per Set.
		if( bHit ){
			return;
		}
		
		ShowTime += Time.deltaTime;
		if( ShowTime > EndTime ){
			OnHit();
		}
	}

	public void Set(float _hitTime, int _powerMin, int _powerMax)
	{
		bHit = false;

		ShowTime = 0;
		EndTime = _hitTime;
		Power[0] = _powerMin;
		Power[1] = _powerMax;
	}
	public void Set(EnumList.DIR _dir, float _speed, float _hitTime, int _powerMin, int _powerMax)
	{
		Set(_hitTime, _powerMin, _powerMax);
	}
	
	
	public float GetDist(float x)
	{
		return transform.position.x - x;
	}
	public void Active(bool _state)
	{
		this.enabled = _state;
	}
	public void OnDeathCollBox(float _time)
	{
		ShowTime = 0;
		EndTime = _time;
		Active( true );
	}
	
	void OnEnable()
	{
		Vector3 size = GetComponent<BoxCollider>().size;
		// The AXIS values index the collider size, so a size of 4 on the chosen axis gives a half
		// extent of 2.
		AttackBoxSize.x = size[(int)X] * 0.5f;
		AttackBoxSize.y = size[(int)Y] * 0.5f;
	}
	
	
	void OnHit()
	{
		bHit = true;
		
		Vector2 pos2 = transform.position;
		Vector2 minPos = new Vector2( pos2.x - AttackBoxSize.x, pos2.y - AttackBoxSize.y );
		Vector2 maxPos = new Vector2( pos2.x + AttackBoxSize.x, pos2.y + AttackBoxSize.y );
		
		if(TargetType == EnumList.UNITTYPE.All || TargetType == EnumList.UNITTYPE.Npc)
		{
			//플레이어.
			Vector4 box2size = Manager.Instance.GetPlayerCollBoxSize();
			
			if(Info.GetBoxColl( minPos, maxPos, new Vector2(box2size.x,box2size.y), new Vector2(box2size.z,box2size.w) ))
			{
				// Direction is Right when the player stands right of the box.
				EnumList.DIR dir = (Manager.Instance.GetPlayerPosX() > pos2.x) ? EnumList.DIR.Right : EnumList.DIR.Left;
				// Integer Random.Range excludes the max, so the +1 lets Power[1] be rolled.
				int power = Random.Range(Power[0], Power[1] + 1);
				Manager.Instance.Damage(power, dir);
			}

			//npc.
			for(int n=0; n<2; ++n)
			{
				// Only NPC types 0 and 1 are scanned, each by index.
				EnumList.NPCTYPE type = (EnumList.NPCTYPE)n;
				int count = Manager.Instance.GetNpcCount(type);
				for(int i=0; i<count; ++i)
				{
					box2size = Manager.Instance.GetCollBoxSize(type, i);
					
					EnumList.DIR dir = ( Manager.Instance.GetNpcPosX(type, i) > pos2.x ) ? EnumList.DIR.Right : EnumList.DIR.Left;
					
					if(Info.GetBoxColl( minPos, maxPos, new Vector2(box2size.x,box2size.y), new Vector2(box2size.z,box2size.w) ))
					{
						int power = Random.Range(Power[0], Power[1] + 1);
						Manager.Instance.NpcDamage(type, i, power, dir);
					}
				}
			}
		}
		else
		{
			// Any other TargetType hits only zombies, and Power is not used for them.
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
}
