/*
 * Each late update makes this object follow a target's rotation and position, optionally holding
 * its depth at Pos_Z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Attach_CollBox : MonoBehaviour
{
	public Transform tm_Target;
	
	private Transform  Tm;
	private Vector3 Pos;
	
	public float Pos_Z = 0;
	public bool bPos = true;
	public bool bRotation = true;
	public bool bPos_Look = true;
	
	void Awake ()
	{
		Tm = transform;
		Pos = Tm.position;
	}
	
	void LateUpdate ()
	{
		if(bPos)
		{
			Pos = tm_Target.position;
			if(bPos_Look)
				Pos.z = Pos_Z;
		}
		
		if(bRotation)
			Tm.rotation = tm_Target.rotation;
		
		// With bPos off, Pos keeps its Awake value, so the object stays where it started.
		Tm.position = Pos;
	}
}
