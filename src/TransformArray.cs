/*
 * Lays objects out on a grid using the number after CutTxt in their names, with OnSort turning
 * that number into a column and a row.
 */
using UnityEngine;

[ExecuteInEditMode]

//나열되있는 것을 한 줄로 맞춰주는 버튼
public class TransformArray : MonoBehaviour {
	public enum TYPE{
		My,
		Child
	}

	public Vector3 Interval;
	public TYPE Type = TYPE.Child;
	public int Horizon = 5;
	public float HeightValue = 1.0f;
	public char CutTxt = '@';
	public bool Pos_X = true;
	public bool Pos_Y = true;
	public bool Pos_Z = true;

	//오브젝트 자신 정렬
	void OnArray(Transform _tm){
		int Num = int.Parse(_tm.name.Split(CutTxt)[1]);
		OnSort(_tm, Num);
	}

	//자식오브젝트들 정렬
	void OnChildArray(Transform _tm){
		int ChildCount = _tm.childCount;
		for(int i=0;i<ChildCount;i++){
			string[] txt = _tm.GetChild(i).name.Split(CutTxt);
			// The first child whose name lacks CutTxt ends the whole loop, so later children stay
			// unplaced.
			if(txt.Length <= 1)
				return;
				
			int Num = int.Parse(txt[1]);

			OnSort(_tm.GetChild(i), Num);
		}
	}
	
	void OnSort(Transform _tm, int _num){
		// With Horizon 5, number 7 gives row 1 and column 2, so the position is 2 × Interval
		// raised by one HeightValue.
		int Y = _num / Horizon;
		int X = _num % Horizon;
		Vector3 Pos = new Vector3(X * Interval.x, X * Interval.y, X * Interval.z);
		Pos.y += Y * HeightValue;
		_tm.localPosition = Pos;
	}
}
