using UnityEngine;

public class ui_IngameBulletCount : MonoBehaviour {

	public TweenScale sc_TweenScale;        //트윈 스케일
	public FollowText sc_FollowText;        //타겟따라 움직이기
	public UILabel Label_CurrentCount;   //현재탄창 라벨
	public UILabel Label_TotalCount;     //총알숫자 라벨
	public Transform tm_ShakeTarget;       //흔들거릴타켓

	public GameObject go_HammerGunLoad;          //망치총 장착 게이지 오브젝트
	public UISprite img_HammerGunLoadAmount;     //망치총 장착 게이지
	/// <summary>
	/// Each unit of hammer-gun load fills 1/(Info.HammerGunLoadAmount+1) of the gauge, so the
	/// maximum amount never reaches a full bar; with 4, each unit adds 0.2 and 4 units show 0.8.
	/// </summary>
	private float HammerGunLoadAmount = (1f / (Info.HammerGunLoadAmount + 1));     //망치총 장착 게이지량
	private ObjectShake sc_ObjectShake = new ObjectShake();     //카메라 흔들기 변수, 게임 오브젝트를 흔들기 때문에 이름이 카메라임


	private bool bGunLoad = false;                   //건로딩 게이지
	public UISprite img_GunLoadAmount;           //건로딩 게이지
	private float GunLoadMul;                 //건로딩 총 게이지에 곱할값
	private float GunLoadTime;
	private float LifeTime;                      //라이프타임
	private float HIdeTime = 1f;

	void Start(){
		if(sc_FollowText == null)
			sc_FollowText = GetComponent<FollowText>();
	}
	void Update(){
		run_GunLoad();

		LifeTime -= Time.deltaTime;
		if(LifeTime <= 0f)
			gameObject.SetActive(false);
		sc_ObjectShake.run_CameraShake();
	}

	//카운트 업데이트
	void CountUpdate(Transform _tm, float _offsetY, int _currentCount, int _totalCount){
		gameObject.SetActive(true);
		// The 0.25 lift is added to every caller's offset.
		sc_FollowText.SetTarget(_tm, _offsetY + 0.25f);
		Label_CurrentCount.text = _currentCount.ToString();
		Label_TotalCount.text = _totalCount.ToString();
		// Restarting the tween from zero replays the pop on each count change.
		sc_TweenScale.tweenFactor = 0f;
		sc_TweenScale.enabled = true;

		// Every update adds two seconds of display but the total is capped at 2.5, so rapid shots
		// keep the counter up without stacking time.
		LifeTime += 2f;
		if(LifeTime > 2.5f)
			LifeTime = 2.5f;
		
		// An empty magazine shakes the counter instead of the camera.
		if(_currentCount <= 0)
			sc_ObjectShake.OnCameraShake_UI(EnumList.CAMERASHAKE.strong, true, tm_ShakeTarget);
	}
	
	//망치총 장착 건로딩 게이지 세팅
	public void SetHammerGunLoad_Init(bool _state){
		go_HammerGunLoad.SetActive(_state);
	}
	public void SetHammerGunLoad(int _amount){
		// An amount above the configured maximum shows an empty gauge rather than overfilling.
		if(Info.HammerGunLoadAmount < _amount)
			img_HammerGunLoadAmount.fillAmount = 0f;
		else
		  img_HammerGunLoadAmount.fillAmount = HammerGunLoadAmount * _amount;
	}
	//개수만 업데이트
	public void BulletCount_Update(Transform _tm, float _offsetY, int _currentCount, int _totalCount){
		//건로딩 스랍 꺼짐
		bGunLoad = false;
		// A plain count update cancels any running reload gauge and empties it.
		img_GunLoadAmount.fillAmount = 0f;
		CountUpdate(_tm, _offsetY, _currentCount, _totalCount);
	}
	
	//총알장전 쿨타임 게이지 시작
	public void Bullet_GunLoad(Transform _tm, float _offsetY, int _currentCount, int _totalCount, float _loadTime){
		//건로딩 스랍 킴
		bGunLoad = true;
		// The gauge drains linearly from 1 to 0 over the load time; a load time of 2 gives a
		// factor of 0.5. A zero load time divides by zero.
		GunLoadMul = 1.0f / _loadTime;
		GunLoadTime = _loadTime;
		HIdeTime = _loadTime + 0.1f;
		CountUpdate(_tm, _offsetY, _currentCount, _totalCount);
		// A reload longer than the display cap keeps the counter up until it finishes.
		if(LifeTime < HIdeTime)
			LifeTime = HIdeTime;
	}

	
	//총알장전 쿨타임 게이지 업데이트
	void run_GunLoad(){
		if(bGunLoad == false)
			return;
			
		GunLoadTime -= Time.deltaTime;
		img_GunLoadAmount.fillAmount = GunLoadMul * GunLoadTime;
		// The last frame can leave the fill slightly negative; it stops updating once time runs
		// out.
		if(GunLoadTime <= 0f){
			bGunLoad = false;
		}	
	}
}
