/*
 * Shows the manager's play time rounded up each frame, so 3.2 displays as 4.
 */
using UnityEngine;

public class TestLabel : MonoBehaviour {

	public UILabel Label_PlayTime;
	
	void Start () {
	}
	
	void Update () {
		Label_PlayTime.text = Mathf.Ceil(Manager.Instance.PlayTime).ToString();
	}

}
