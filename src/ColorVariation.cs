/*
 * On enable, gives the renderer a random material from MtlList, first remembering its shared
 * material as BaseMtl.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ColorVariation : MonoBehaviour
{
	public Renderer  sc_Renderer;
	
	public Material BaseMtl;
	
	public Material[] MtlList;
	
	
	void OnEnable()
	{
		Init();
	}
	
	public Material GetBaseMtl()
	{
		if(BaseMtl == null)
		{
			Init();
		}
		return BaseMtl;
	}
	
	void Init()
	{
		if(sc_Renderer == null)
			return;
		
		if(BaseMtl == null)
			BaseMtl = sc_Renderer.sharedMaterial;
		
		// Integer Random.Range excludes the max, so index runs from 0 to Length-1.
		int index = Random.Range(0, MtlList.Length);
		
		sc_Renderer.sharedMaterial = MtlList[index];
		sc_Renderer.material = MtlList[index];
	}
	
}
