using UnityEngine;

[ExecuteInEditMode]
public class TestMethod : MonoBehaviour {

	HiPerfTimer GetT = new HiPerfTimer();
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable () {
		GetT.Start();
		int TT=0;
		// A fixed loop of one hundred million steps gives the timer a measurable workload each
		// time the component is enabled.
		for(int i=0;i<100000000;i++){
			TT--;
		}
		GetT.Stop();
		Debug.Log(GetT.Duration.ToString());
	}
}
