/*
 * A collectible star either waits at tm_Center until the player reaches it, or rides on a zombie's
 * neck bone after OnFollow. Either way, Acquire_Star plays a sound, adds StarNum to the manager's
 * stars and deactivates the object, while SetStarNum picks which go_Star visual appears.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	public bool Hide = false;
	public int StarNum;
	public Transform tm_Center;
	private bool bFollow = false;
	private Transform tm_Follow;
	private GameObject TargetGo;
	public GameObject[] go_Star;
	

	void Update () {
		// While Hide is set, the star neither follows its target nor checks for pickup.
		if(Hide)
			return;
			
		if(bFollow){
			run_Follow();
		}else{
			run_PlayerCheck();
		}
	}
	
	void run_PlayerCheck(){
		if(Manager.Instance.GetPlayerEnter(tm_Center.position.x, tm_Center.position.y)){
			PoolManager.Instance.Show_ObjectPool("fx_money_Hit02", tm_Center.position);
			Acquire_Star();
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable () {
	
	}
	
	public void SetStarNum(int _n){
		StarNum = _n;
		ShowStar();
	}
	void ShowStar(){
		int ShowStar = 0;
		int StageStarNum = Manager.Instance.GetStageStar(Manager.Instance.GetPlayerNum(), Manager.Instance.GetStageLv(), Manager.Instance.GetCurrentStageNum());
		// A StarNum of 3 or more leaves the visuals unchanged; otherwise go_Star[1] shows when the
		// stage record already marks this star, else go_Star[0], and every other entry is hidden.
		if(StarNum >= 3)
			return;
			
		if(Info.GetStar_bool(StageStarNum)[StarNum])
			ShowStar = 1;
		else
			ShowStar = 0;
		
		for(int i=0;i<go_Star.Length;i++){
			if(i == ShowStar)
				go_Star[i].SetActive(true);
			else
				go_Star[i].SetActive(false);
		}
	}
		
	void OnDisable () {
		// Follow mode is cleared only while gameplay is running.
		if(Manager.Instance.isGamePlay() == false)
			return;
	
		bFollow = false;
	}
	
	public void Acquire_Star(){
		Sound.Instance.Play(Sound.SOUNDMENU.GetStar_0);
		Manager.Instance.AddStar(StarNum);
		gameObject.SetActive(false);
	}
	
	void run_Follow(){
		if(bFollow == false)
			return;
			
		// When the followed enemy is deactivated, the star is awarded only if a zombie died with
		// no HP left; otherwise the star is just hidden.
		if(TargetGo.activeSelf == false){
			UnitZombie sc_UZM = TargetGo.GetComponent<UnitZombie>();

			if(sc_UZM != null){
				if(sc_UZM.CurrentHp <= 0)
					Acquire_Star();
				else
					gameObject.SetActive(false);
			}else{
				gameObject.SetActive(false);
			}
			return;
		}
			
		transform.position = tm_Follow.position;
	}
	
	public void OnFollow(int _num, GameObject _targetGo){
		bFollow = true;
		TargetGo = _targetGo;
		SetStarNum(_num);
		UnitZombie sc_UZM = TargetGo.GetComponent<UnitZombie>();
		sc_UZM.SetNamed();
		sc_UZM.Event_AddDeath(Acquire_Star);
		// The star tracks the transform named "Bip001 Neck" found under the target.
		tm_Follow = Info.GetFindTm("Bip001 Neck", _targetGo.transform);
	}
}
