/*
 * Each time it is enabled, including in edit mode, it times a loop of 100 million decrements and
 * logs the measured duration.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestMethod : MonoBehaviour {

	HiPerfTimer sc_Timer = new HiPerfTimer();
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable () {
		sc_Timer.Start();
		int Count=0;
		for(int i=0;i<100000000;i++){
			Count--;
		}
		sc_Timer.Stop();
		Debug.Log(sc_Timer.Duration.ToString());
	}
}
