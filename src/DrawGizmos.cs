/*
 * Draws the editor icon named ImgName at depth -2 when that name is longer than one character.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour {
	
	public string ImgName = string.Empty;

    void OnDrawGizmos() 
	{
		if(ImgName.Length > 1)
		{
			Vector3 pos = transform.position;
			pos.z = -2.0f;
			Gizmos.DrawIcon(pos, ImgName, true);
		}
    }
}
