/*
 * Drives the in-game HUD. Callers push hit points, bullets, magazine slots, stars, money and stage
 * numbers, and the class turns them into sprite fills and labels. Each *_Init method stores a
 * per-unit fill factor that its matching *_Update method multiplies, so Init must run first.
 * Update advances four timed effects: a shake of one target, the item and hammer cooldown fills,
 * and the stage intro fade. The attack button groups are switched through properties that show or
 * hide every object in a group, and btn_GunChange flips between the two groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ui_InGameInfo : MonoBehaviour {
    public UISprite img_Hp;
    public UILabel Label_HpAmount;
    public UISprite[] img_BulletEnergy;
    public UILabel[] Label_BulletAmount;
    public UISprite[] img_MagazineList;
    public GameObject[] go_img_StarList;
    public UILabel Label_StageNum;
    public UILabel Label_StageLevel;
    public GameObject go_img_DamageBg;
    public Transform tm_img_Gun;
    public Transform tm_img_Hp;
    public Transform[] tm_BulletFxPos;
    public Transform[] tm_fx_BulletList;
    public GameObject go_BlackScreen;
    public FollowText sc_ft_FadeOut;
    public UILabel[] Label_FadeOut_Lv;
    public UILabel[] Label_FadeOut_Stage;
    public UISprite[] img_Btn_Ctl;
    public UISprite[] img_Btn_GunImg;
    public UISprite[] img_Btn_Color;
    public GameObject go_btn_Key;
    public GameObject[] go_BtnAttack_1;
    public GameObject[] go_BtnAttack_2;
    public GameObject go_BtnGunChange;
    public GameObject go_BtnItem;
    public UISprite img_HammerAmount;
    public UISprite img_ItemAmount;
    public GameObject go_btn_Pause;
    public UILabel Label_MoneyCount;
    public UILabel Label_CashCount;
    public GameObject go_Img_Npc02;

    /// <summary>
    /// Fill fraction for one hit point, set to 1/total by Hp_Init.
    /// </summary>
    private float HpAmount = 1f;
    /// <summary>
    /// Ring index into tm_fx_BulletList for the next bullet effect to reuse.
    /// </summary>
    private int BulletNum;
    private Color Bullet_True;
    private Color Bullet_False;
    /// <summary>
    /// Per-slot fill fraction for one bullet; only two weapon slots exist.
    /// </summary>
    private float[] BulletAmount = new float[2];
    private int[] TotalBulletCount = new int[2];
    private Color Star_True;
    private Color Star_False;
    private int TotalHp;
    private bool bShake;
    private float fShakeValue;
    private float fShakeEndTime;
    private float fShakeCurrentTime;
    private Transform tm_ShakeTarget;
    protected bool m_BtnGunAttack1;
    protected bool m_BtnGunAttack2;
    private bool m_BtnChangeActive;
    private bool m_BtnItem;
    private bool bItemTimer;
    private float ItemAmountTime;
    private float ItemAmountMul;
    private bool bHammerTimer;
    private float HammerAmountTime;
    private float HammerAmountMul;
    private int BtnGunNum;
    private bool bFade;
    private float FadeTime;


    private void Start() {
        Bullet_True = new Color(1f, 1f, 1f);
        Bullet_False = new Color(0.588f, 0.588f, 0.588f);
        Star_True = Info.GetColor(255f, 206f, 0f);
        Star_False = new Color(0.588f, 0.588f, 0.588f);
    }


    private void Update() {
        run_ShakeIng();
        run_ItemTimer();
        run_HammerTimer();
        run_Fade_OutandIn();
    }


    /// <summary>
    /// With _totalHp = 4, each point is worth 0.25 of the bar, and the label starts at "4 / 4".
    /// </summary>
    public void Hp_Init(int _totalHp) {
        HpAmount = 1f / _totalHp;
        TotalHp = _totalHp;
        img_Hp.fillAmount = 1;
        Label_HpAmount.text = TotalHp + " / " + TotalHp;
    }


    public void Hp_Update(int _currentHp) {
        // With total 4 and _currentHp = 3, the fill is 3 × 0.25 = 0.75.
        img_Hp.fillAmount = _currentHp * HpAmount;
        Label_HpAmount.text = _currentHp + " / " + TotalHp;
    }


    /// <summary>
    /// _weaponBtnNum selects slot 0 or 1, because BulletAmount and TotalBulletCount hold two
    /// entries.
    /// </summary>
    public void Bullet_Init(int _weaponBtnNum, int _totalBullet) {
        BulletAmount[_weaponBtnNum] = 1f / _totalBullet;
        TotalBulletCount[_weaponBtnNum] = _totalBullet;
        img_BulletEnergy[_weaponBtnNum].fillAmount = 1;
        Label_BulletAmount[_weaponBtnNum].text = TotalBulletCount[_weaponBtnNum] + " / " + TotalBulletCount[_weaponBtnNum];
    }


    public void Bullet_Update(int _weaponBtnNum, int _currentBullet) {
        float _amount = _currentBullet * BulletAmount[_weaponBtnNum];
        img_BulletEnergy[_weaponBtnNum].fillAmount = _amount;
        Label_BulletAmount[_weaponBtnNum].text = _currentBullet + " / " + TotalBulletCount[_weaponBtnNum];
        // Every bullet update also spawns an effect at the bar's new fill level.
        ShowFx_Bullet(_weaponBtnNum, _amount);
    }


    /// <summary>
    /// Each weapon slot owns a pair of anchors at indices 2n and 2n+1, and the effect sits between
    /// them at the fill fraction. For example, slot 1 at 0.5 lands midway between tm_BulletFxPos[2]
    /// and [3]. Effects are reused round-robin: once BulletNum passes the last one it wraps to 0,
    /// and the oldest effect is moved.
    /// </summary>
    private void ShowFx_Bullet(int _weaponNum, float _amount) {
        int _num = _weaponNum * 2;
        tm_fx_BulletList[BulletNum].gameObject.SetActive(true);
        tm_fx_BulletList[BulletNum].position = Vector3.Lerp(tm_BulletFxPos[_num].position, tm_BulletFxPos[_num + 1].position, _amount);

        BulletNum += 1;
        if (BulletNum >= tm_fx_BulletList.Length) {
            BulletNum = 0;
        }
    }


    public void SetStage(int _lv, int _n) {
        // The stage index is shown one-based, so stage 0 reads "1".
        Label_StageNum.text = (_n + 1) + "";

        // Levels 0 to 3 map to localization entries 5 to 8; any other level leaves the label
        // unchanged.
        switch (_lv) {
            case 0:
                Label_StageLevel.text = ui_NguiText_Localization.GetLocalizationText(5, Manager.Instance.Text_LanguageNum);
                break;
            case 1:
                Label_StageLevel.text = ui_NguiText_Localization.GetLocalizationText(6, Manager.Instance.Text_LanguageNum);
                break;
            case 2:
                Label_StageLevel.text = ui_NguiText_Localization.GetLocalizationText(7, Manager.Instance.Text_LanguageNum);
                break;
            case 3:
                Label_StageLevel.text = ui_NguiText_Localization.GetLocalizationText(8, Manager.Instance.Text_LanguageNum);
                break;
        }
    }


    /// <summary>
    /// Slots beyond _totalCount are hidden, and of the visible ones the first _currentCount are
    /// bright. For total 6 and current 2, slots 0 and 1 get Bullet_True, slots 2 to 5 get
    /// Bullet_False, and the rest are hidden.
    /// </summary>
    public void SetMagazine(int _totalCount, int _currentCount) {
        for (int i = 0; i < img_MagazineList.Length; i++) {
            if (i < _totalCount) {
                img_MagazineList[i].gameObject.SetActive(true);

                if (i < _currentCount) {
                    img_MagazineList[i].color = Bullet_True;
                }
                else {
                    img_MagazineList[i].color = Bullet_False;
                }
            }
            else {
                img_MagazineList[i].gameObject.SetActive(false);
            }
        }
    }


    public void ShowStageStar(int _num) {
        // One flag per star; go_img_StarList needs at least as many entries as this array.
        bool[] _list = Info.GetStar_bool(_num);

        for (int i = 0; i < _list.Length; i++) {
            if (_list[i] == true) {
                go_img_StarList[i].SetActive(true);
            }
            else {
                go_img_StarList[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Every star is hidden first, then each earned star is handed to Manager with a value that
    /// grows by 0.2 per earned star only: 0.3, 0.5, 0.7. Unearned stars therefore leave no gap in
    /// the sequence.
    /// </summary>
    public void ui_StageStar_Init(int _num) {
        bool[] _list = Info.GetStar_bool(_num);
        int ActiveCount = 0;
        for (int i = 0; i < _list.Length; i++) {
            go_img_StarList[i].SetActive(false);
            if (_list[i] == true) {
                Manager.Instance.GameObjectActive(go_img_StarList[i], true, 0.3f + ActiveCount * 0.2f);
                ActiveCount += 1;
            }
        }
    }


    public void ui_StageStarFx(GameObject _go) {
        // The effect prefab is loaded from Resources on every call, spawned at the target's
        // position and parented under it so it follows the target.
        GameObject go = Instantiate(Resources.Load("Fx/fx_ui_starEnd") as GameObject, _go.transform.position, Quaternion.identity) as GameObject;
        go.SetActive(true);
        go.transform.parent = _go.transform;
    }


    public void ShowDamageBg() {
        go_img_DamageBg.SetActive(true);
    }

    #region Shake

    public void OnHpShake() {
        OnShake(tm_img_Hp, 10, 1f);
    }


    public void OnBulletShake() {
        OnShake(tm_img_Gun, 10, 1f);
    }


    public void OnShake(Transform _target, float _value, float _time) {
        OnShake(_target, _value, _time, false);
    }


    /// <summary>
    /// Without _overLap, a request arriving while a shake runs is ignored. With it, the new target,
    /// strength and duration replace the running shake.
    /// </summary>
    public void OnShake(Transform _target, float _value, float _time, bool _overLap) {
        if (!_overLap) {
            if (bShake == true) {
                return;
            }
        }

        bShake = true;
        tm_ShakeTarget = _target;
        fShakeValue = _value;
        fShakeEndTime = _time;
        fShakeCurrentTime = _time;
    }


    /// <summary>
    /// The shake strength falls linearly to zero over the duration. For value 10 over 1 s, after
    /// 0.5 s _amount is 0.5 and each frame picks a random offset within radius 5. RealTime keeps it
    /// running whatever the time scale, and once the time drops below zero the target snaps back to
    /// its local origin.
    /// </summary>
    private void run_ShakeIng() {
        if (!bShake) {
            return;
        }

        fShakeCurrentTime -= RealTime.deltaTime;

        float _amount = 1f - (fShakeCurrentTime / fShakeEndTime);
        float _value = Mathf.Lerp(fShakeValue, 0f, _amount);

        tm_ShakeTarget.transform.localPosition = Random.insideUnitSphere * _value;

        if (fShakeCurrentTime < 0) {
            bShake = false;
            tm_ShakeTarget.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    #endregion

    #region BTN

    /// <summary>
    /// Only btn_Attack is handled; other button values do nothing.
    /// </summary>
    public void CtlBtn_Hide(EnumList.BTNLIST _btn, bool _state) {
        switch (_btn) {
            case EnumList.BTNLIST.btn_Attack:
                img_Btn_Ctl[0].gameObject.SetActive(_state);
                break;
        }
    }


    public void ui_btn_AttackAllHide() {
        img_Btn_Ctl[0].gameObject.SetActive(false);

        // Going through both properties hides every object of both attack groups, not just the
        // control image.
        BtnGunAttack1_Active = false;
        BtnGunAttack2_Active = false;
    }


    /// <summary>
    /// Index i serves both as the weapon slot, cast to EQUIPWEAPON, and as the index into
    /// img_Btn_GunImg and img_Btn_Color, so _btnNum must be no longer than either array.
    /// </summary>
    public void ui_btn_AttackImg_Update(int[] _btnNum) {
        for (int i = 0; i < _btnNum.Length; i++) {
            img_Btn_GunImg[i].spriteName = Info.GetItemImgName((EnumList.EQUIPWEAPON)i, _btnNum[i]);
            img_Btn_Color[i].color = Info.GetItemColor(_btnNum[i]);
        }
    }


    /// <summary>
    /// The setter pushes the state to every object in go_BtnAttack_1; the getter returns the stored
    /// flag, not the objects' live state.
    /// </summary>
    public bool BtnGunAttack1_Active {
        get {
            return m_BtnGunAttack1;
        }

        set {
            m_BtnGunAttack1 = value;

            for (int i = 0; i < go_BtnAttack_1.Length; i++) {
                go_BtnAttack_1[i].SetActive(m_BtnGunAttack1);
            }
        }
    }


    public bool BtnGunAttack2_Active {
        get {
            return m_BtnGunAttack2;
        }

        set {
            m_BtnGunAttack2 = value;

            for (int i = 0; i < go_BtnAttack_2.Length; i++) {
                go_BtnAttack_2[i].SetActive(m_BtnGunAttack2);
            }
        }
    }


    /// <summary>
    /// Unlike the attack properties, the getter reads the object's activeSelf, so it reflects
    /// changes made elsewhere.
    /// </summary>
    public bool BtnChangeActive {
        get {
            return go_BtnGunChange.activeSelf;
        }

        set {
            m_BtnChangeActive = value;
            go_BtnGunChange.SetActive(m_BtnChangeActive);
        }
    }


    public bool BtnItemActive {
        get {
            return go_BtnItem.activeSelf;
        }

        set {
            m_BtnItem = value;
            go_BtnItem.SetActive(m_BtnItem);
        }
    }


    /// <summary>
    /// This leaves the timer idle with the bar full. ItemAmountMul is the reciprocal of the
    /// cooldown, for example 0.25 per second for a 4 s cooldown.
    /// </summary>
    public void OnItemTimer_Init(float _time) {
        bItemTimer = false;
        ItemAmountTime = 0;
        ItemAmountMul = 1 / _time;
        img_ItemAmount.fillAmount = 1;
    }


    /// <summary>
    /// Starts the cooldown by emptying the bar; calls made while it is refilling are ignored.
    /// </summary>
    public void OnItemTimer() {
        if (bItemTimer == true) {
            return;
        }

        bItemTimer = true;
        ItemAmountTime = 0;
        img_ItemAmount.fillAmount = 0;
    }


    private void run_ItemTimer() {
        if (bItemTimer == false) {
            return;
        }

        // Scaled Time.deltaTime is used here, unlike the shake, so the cooldown follows the game's
        // time scale. For a 4 s cooldown, the bar is at 0.5 after 2 s and the timer stops once the
        // fill passes 1.
        ItemAmountTime += Time.deltaTime;

        float _amount = ItemAmountTime * ItemAmountMul;
        img_ItemAmount.fillAmount = _amount;

        if (_amount > 1) {
            bItemTimer = false;
        }
    }


    /// <summary>
    /// Mirrors the item timer for the hammer bar: reciprocal rate, idle with the bar full.
    /// </summary>
    public void OnHammerTimer_Init(float _time) {
        bHammerTimer = false;
        HammerAmountTime = 0;
        HammerAmountMul = 1 / _time;
        img_HammerAmount.fillAmount = 1;
    }


    public void OnHammerTimer() {
        if (bHammerTimer == true) {
            return;
        }

        bHammerTimer = true;
        HammerAmountTime = 0;
        img_HammerAmount.fillAmount = 0;
    }


    private void run_HammerTimer() {
        if (bHammerTimer == false) {
            return;
        }

        HammerAmountTime += Time.deltaTime;

        float _amount = HammerAmountTime * HammerAmountMul;
        img_HammerAmount.fillAmount = _amount;

        if (_amount > 1) {
            bHammerTimer = false;
        }
    }


    public void ui_MoneyUpdate(int _n) {
        // The "#,##0" format adds group separators, so 1234567 shows as "1,234,567" under a
        // culture that groups with commas.
        Label_MoneyCount.text = _n.ToString("#,##0");
    }

    public void ui_CashUpdate(int _n) {
        Label_CashCount.text = _n.ToString("#,##0");
    }


    /// <summary>
    /// Deactivating and reactivating the passed object restarts it, so its enable logic runs again.
    /// BtnGunNum then toggles, and only the matching group is shown: 0 shows group 1 and 1 shows
    /// group 2.
    /// </summary>
    public void btn_GunChange(GameObject _go) {

        if (_go != null) {
            _go.SetActive(false);
            _go.SetActive(true);
        }

        BtnGunNum = (BtnGunNum == 0) ? 1 : 0;

        if (BtnGunNum == 0) {
            BtnGunAttack1_Active = true;
            BtnGunAttack2_Active = false;
        }
        else {
            BtnGunAttack1_Active = false;
            BtnGunAttack2_Active = true;
        }
    }

    // 초기 값 설정 전 BtnGunNum = 1; 최초 온클릭 0 되는 버그 수정
    public void btn_Gun_Init() {
        // Starting at 1 and toggling leaves BtnGunNum at 0 with group 1 showing, so the first tap
        // switches to group 2.
        BtnGunNum = 1;
        btn_GunChange(null);
    }


    public bool BtnPauseActive {
        get {
            return go_btn_Pause.activeSelf;
        }

        set {
            go_btn_Pause.SetActive(value);
        }
    }


    public void ShowBtnKey() {
        go_btn_Key.SetActive(true);
    }


    public void HideBtnKey() {
        go_btn_Key.SetActive(false);
    }

    #endregion

    #region Stage_36 Npc

    public void ui_Img_NpcUpdate() {
        // The NPC image is shown for stages 16 to 24 inclusive and for stage 34 onward, and hidden
        // everywhere else.
        if (Manager.Instance.GetCurrentStageNum() >= 16 && Manager.Instance.GetCurrentStageNum() <= 24) {
            go_Img_Npc02.SetActive(true);
        }
        else if (Manager.Instance.GetCurrentStageNum() >= 34) {
            go_Img_Npc02.SetActive(true);
        }
        else {
            go_Img_Npc02.SetActive(false);
        }
    }


    public void ui_Img_NpcActive(bool _state) {
        go_Img_Npc02.SetActive(_state);
    }


    public void ui_Img_NpcTalk(EnumList.SPEECHBUBBLETYPE _type, EnumList.TALK _talk, float _delayTime) {
        StartCoroutine(IE_ui_Img_NpcTalk(_type, _talk, _delayTime));
    }


    /// <summary>
    /// After the delay, the bubble appears only if this HUD is still active and the game is
    /// playing. It is placed 0.1 units below the NPC image.
    /// </summary>
    protected IEnumerator IE_ui_Img_NpcTalk(EnumList.SPEECHBUBBLETYPE _type, EnumList.TALK _talk, float _delay) {
        yield return new WaitForSeconds(_delay);
        if (gameObject.activeSelf == true && Manager.Instance.isGamePlay() == true) {
            Manager.Instance.ShowIconSpeechBubble_Ui(_type, _talk, EnumList.DIR.Down, new Vector3(go_Img_Npc02.transform.position.x, go_Img_Npc02.transform.position.y - 0.1f, 0), 3);
        }
    }
    #endregion

    #region Fade_OutandIn

    /// <summary>
    /// Both label pairs get the level text from localization entry 5 + _lv, and the stage text is
    /// one-based unless the current stage is 40 or higher, in which case it reads "Bonus". Only the
    /// index 0 labels are reset to full opacity and faded.
    /// </summary>
    public void OnFade_OutandIn(Vector3 _pos, int _lv, int _stage) {
        string[] LvText = { "Easy", "Normal", "Hard", "Hell" };

        go_BlackScreen.SetActive(true);
        Show_Fade_OutandIn();
        sc_ft_FadeOut.SetPos(_pos);

        for (int i = 0; i < 2; i++) {
            Label_FadeOut_Lv[i].text = ui_NguiText_Localization.GetLocalizationText(5 + _lv, Manager.Instance.Text_LanguageNum);
                      
            if (Manager.Instance.GetCurrentStageNum() < 40) {
                Label_FadeOut_Stage[i].text = (_stage + 1).ToString();
            }
            else {
                Label_FadeOut_Stage[i].text = "Bonus";
            }
        }

        Label_FadeOut_Lv[0].color = new Color(1, 1, 1, 1);
        Label_FadeOut_Stage[0].color = new Color(1, 1, 1, 1);

        bFade = true;
        // Starting at -3 holds the labels opaque for 3 s before the fade begins.
        FadeTime = -3f;
    }


    private void run_Fade_OutandIn() {
        if (bFade == false) {
            return;
        }

        FadeTime += Time.deltaTime;

        // Alpha is 1 - FadeTime, so at FadeTime 0.25 the labels are at 0.75 alpha. Past 1 s, the
        // intro is hidden, 4 s after OnFade_OutandIn.
        if(FadeTime > 0) {
            Label_FadeOut_Lv[0].color = new Color(1, 1, 1, 1 - (FadeTime));
            Label_FadeOut_Stage[0].color = new Color(1, 1, 1, 1 - (FadeTime));

            if (FadeTime > 1) {
                Hide_Fade_OutandIn();
            }
        }
    }


    public void Show_Fade_OutandIn() {
        sc_ft_FadeOut.gameObject.SetActive(true);
    }


    public void Hide_Fade_OutandIn() {
        // Clearing bFade stops run_Fade_OutandIn, so calling this early cuts the fade short.
        bFade = false;
        sc_ft_FadeOut.gameObject.SetActive(false);
    }
    #endregion
}
