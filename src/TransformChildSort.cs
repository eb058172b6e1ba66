/*
 * In the editor, reorders a transform's children by name: all of them move under a temporary
 * object, then move back one by one in sorted name order, since each reparent appends at the end.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TransformChildSort : MonoBehaviour {
	/*
	 * 해당 스크립트를 붙이면 에디터에서 로딩될 시 이름 순서대로 자식 정렬을 한다.
	 */
	void OnEnable () {
		if(Application.isPlaying){
			// In play mode the component switches itself off without sorting.
			enabled = false;
			return;
		}
		
		ChildSort(transform);
	}

	public static void ChildSort(Transform _tm){
		List<string> childList = new List<string>();
		int ChildCount = _tm.childCount;
		for(int i=0;i<ChildCount;i++){
			childList.Add(_tm.GetChild(i).name);
		}

		GameObject tmpSortGo = new GameObject();
		tmpSortGo.name = "tmpSortTransform";
		tmpSortGo.transform.parent = _tm;
		TransformLocalReset(tmpSortGo.transform);
	
		for(int i=0;i<ChildCount;i++){
			// Index 0 is used every pass because moving a child out shifts the rest down.
			_tm.GetChild(0).parent = tmpSortGo.transform;
		}
	
		childList.Sort();
		ChildCount = tmpSortGo.transform.childCount;
		for (int i = 0; i < ChildCount; i++){
			 if (tmpSortGo.transform.Find(childList[i]) != null) {
				 tmpSortGo.transform.Find(childList[i]).parent=_tm;
			 }
		}

		DestroyImmediate(tmpSortGo);
	}

	public static void TransformLocalReset(Transform _tm){
		_tm.localPosition = Vector3.zero;
		_tm.localRotation = Quaternion.identity;
		_tm.localScale = Vector3.one;
	}
}
