/*
 * Holds one stage's running state and is the point that units, buttons, triggers and the HUD call
 * into. Start gathers the NPCs and loads saved base info, then, only when a player and a HUD are
 * present, sets HP, defence and full magazines from Stat and pushes them to the HUD. Update counts
 * play time and the weapon cooldowns, and LateUpdate keeps the camera on the player's x. Move,
 * jump and weapon handlers return early once GameStop clears bGamePlay. Stars won in a run are a
 * bit mask that StageComplete merges into PlayerPrefs, while money and similar counts stay in
 * BaseInfo until Save_BaseInfo writes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// The stage's state and the hub every script calls: player, weapons, zombies and NPCs, stars,
/// keys, camera, speech bubbles, money and the saved progress.
/// </summary>
public class Manager : MonoBehaviour {
    /// <summary>
    /// Public and filled lazily by Instance; Start does not set it.
    /// </summary>
    public static Manager instance_ = null;

    // Scene
    public UnitPlayer sc_Player;
    public ui_InGameInfo sc_Ui_InGameInfo;
    public Tutorial sc_Tuto;
    public ChrList sc_ChrList;
    public IconList sc_IconList;
    public YouDie sc_YouDie;
    public ui_IngameBulletCount sc_BulletCount;
    public Camera gameCamera;
    public Camera uiCamera;
    public Transform tm_Ui;
    public Transform tm_Camera;
    public GameObject[] go_PrologueList;
    public GameObject go_StageClear;

    // Stage
    public int StageLv;
    public int CurrentStageNum;
    public int PlayerNum;

    // Equipment
    public int[] GunNum = new int[2];
    public int[] GunLv = new int[2];
    public int ArmorNum;
    public int ArmorLv;
    public int HammerNum;
    public int HammerLv;
    public int ItemNum;
    public int ItemLv;

    public bool bGoogleIndie;
    public Text_Language Text_Language = new Text_Language();
    public int Text_LanguageNum = 0;
    public float PlayTime;

    public List<UnitZombie> ZombieList = new List<UnitZombie>();
    private List<UnitNpc> NpcList = new List<UnitNpc>();

    private bool bGamePlay;
    private bool bCameraAttach;
    private EnumList.DIR MoveDir = EnumList.DIR.Right;

    /// <summary>
    /// Per gun slot: bullets left and the full magazine size, both filled by Player_Init.
    /// </summary>
    private int[] BulletCount = new int[2];
    private int[] BulletTotal = new int[2];
    /// <summary>
    /// Cooldowns count down every frame from the delay set on use; an action is ready once its
    /// value is 0 or below.
    /// </summary>
    private float[] GunDelayTime = new float[2];
    private float HammerDelayTime;
    private float ItemDelayTime;

    /// <summary>
    /// Bit n is set once star n has been picked up in this run.
    /// </summary>
    private int StageStar;
    /// <summary>
    /// One count per TRIGGERITEMKEY value, indexed by that value.
    /// </summary>
    private int[] ItemKey = new int[System.Enum.GetValues(typeof(EnumList.TRIGGERITEMKEY)).Length];
    private Sound.SOUNDMENU FootSound = Sound.SOUNDMENU.run_Pc;
    private int PrologueNum;

    /// <summary>
    /// One value per BASEINFOTYPE, indexed by that value and saved under its name.
    /// </summary>
    private int[] BaseInfo = new int[System.Enum.GetValues(typeof(EnumList.BASEINFOTYPE)).Length];
    private float VideoTimeStart;

    /// <summary>
    /// Live bubble per place number, so a new bubble for a number can remove the previous one.
    /// </summary>
    private Dictionary<int, GameObject> SpeechBubbleList = new Dictionary<int, GameObject>();

    // Place numbers: each floor owns this many blocks.
    private const int FloorBlockCount = 1000;

    // Singletom
    public static Manager Instance {
        // Returns the cached Manager, otherwise the first Manager found in the scene, otherwise
        // one added to a new object.
        get {
            if (instance_ == null) {
                instance_ = FindObjectOfType(typeof(Manager)) as Manager;
                if (instance_ == null) {
                    GameObject go = new GameObject("Manager");
                    instance_ = go.AddComponent(typeof(Manager)) as Manager;
                }
            }
            return instance_;
        }
    }


    /// <summary>
    /// Player_Init must run before Ui_Init, because the HUD is set up from HpMax and BulletTotal,
    /// which Player_Init fills.
    /// </summary>
    private void Start() {
        NpcList.AddRange(FindObjectsOfType<UnitNpc>());

        Load_BaseInfo();
        VideoTimeStart = Time.realtimeSinceStartup;

        // The store runs in a scene without the player and the HUD.
        if (sc_Player != null) {
            Player_Init();
        }

        if (sc_Ui_InGameInfo != null) {
            Ui_Init();
        }
    }


    private void Player_Init() {
        sc_Player.HpMax = Stat.GetArmorHp(ArmorNum, ArmorLv);
        sc_Player.Hp = sc_Player.HpMax;
        sc_Player.Def = Stat.GetArmorDef(ArmorNum, ArmorLv);

        for (int i = 0; i < GunNum.Length; i++) {
            BulletTotal[i] = Stat.GetGunBulletCount(GunNum[i], GunLv[i]);
            BulletCount[i] = BulletTotal[i];
        }

        MoveDir = EnumList.DIR.Right;
        // Play, and with it every check on bGamePlay, only starts here, so a scene with no player
        // never enters play.
        bGamePlay = true;
        bCameraAttach = true;
    }


    private void Ui_Init() {
        sc_Ui_InGameInfo.Hp_Init(sc_Player.HpMax);
        for (int i = 0; i < BulletTotal.Length; i++) {
            sc_Ui_InGameInfo.Bullet_Init(i, BulletTotal[i]);
        }
        sc_Ui_InGameInfo.SetStage(StageLv, CurrentStageNum);
        sc_Ui_InGameInfo.btn_Gun_Init();
        sc_Ui_InGameInfo.OnItemTimer_Init(Stat.GetItemTime(ItemNum, ItemLv));
        sc_Ui_InGameInfo.OnHammerTimer_Init(Stat.GetHammerDelay(HammerNum));
        sc_Ui_InGameInfo.ui_MoneyUpdate(BaseInfo[(int)EnumList.BASEINFOTYPE.Money_0]);
        sc_Ui_InGameInfo.ui_CashUpdate(BaseInfo[(int)EnumList.BASEINFOTYPE.CashCount]);
        sc_Ui_InGameInfo.ShowStageStar(StageStar);
        sc_Ui_InGameInfo.ui_Img_NpcUpdate();
        sc_Ui_InGameInfo.OnFade_OutandIn(tm_Ui.position, StageLv, CurrentStageNum);
    }


    private void Update() {
        if (bGamePlay) {
            PlayTime += Time.deltaTime;
        }

        run_Cooldown();
    }


    private void LateUpdate() {
        run_CameraMove();
    }


    /// <summary>
    /// Runs whether or not play is on, and lets the timers go below zero; the checks test &gt; 0,
    /// so below zero simply means ready.
    /// </summary>
    private void run_Cooldown() {
        for (int i = 0; i < GunDelayTime.Length; i++) {
            GunDelayTime[i] -= Time.deltaTime;
        }
        HammerDelayTime -= Time.deltaTime;
        ItemDelayTime -= Time.deltaTime;
    }


    /// <summary>
    /// Only x follows the player; the camera keeps its own y and z.
    /// </summary>
    private void run_CameraMove() {
        if (!bCameraAttach) {
            return;
        }

        Vector3 _pos = tm_Camera.position;
        _pos.x = sc_Player.Tm.position.x;
        tm_Camera.position = _pos;
    }

    #region Player

    public Vector3 GetPlayerPos() {
        return sc_Player.Tm.position;
    }


    public Vector2 GetPlayerPos_Vector2() {
        return sc_Player.Tm.position;
    }


    public float GetPlayerPosX() {
        return sc_Player.Tm.position.x;
    }


    public int GetPlayerFloorNum() {
        return Info.GetFloorNum(sc_Player.Tm.position.y);
    }


    public int GetPlayerBlockNum() {
        return GetBlockNum(GetPlayerFloorNum(), GetPlayerPosX());
    }


    public Vector4 GetPlayerCollBoxSize() {
        return Info.GetCollBox(sc_Player.Tm.position, sc_Player.Size);
    }


    /// <summary>
    /// Bounds are inclusive: with the player at (2, 0) and size (1, 2), the point (2.5, 1) on the
    /// right edge counts as inside.
    /// </summary>
    public bool GetPlayerEnter(float _x, float _y) {
        Vector4 _box = GetPlayerCollBoxSize();
        return _box.x <= _x && _x <= _box.z && _box.y <= _y && _y <= _box.w;
    }


    public int GetPlayerHpMax() {
        return sc_Player.HpMax;
    }


    /// <summary>
    /// Defence is subtracted but every hit costs at least 1: power 12 against defence 14 still
    /// takes 1 HP. HP is clamped at 0, and reaching 0 stops play and shows the death screen.
    /// </summary>
    public void Damage(int _power, EnumList.DIR _dir) {
        if (!bGamePlay) {
            return;
        }

        int _damage = _power - sc_Player.Def;
        if (_damage < 1) {
            _damage = 1;
        }

        sc_Player.Hp -= _damage;
        if (sc_Player.Hp < 0) {
            sc_Player.Hp = 0;
        }

        sc_Ui_InGameInfo.Hp_Update(sc_Player.Hp);
        sc_Ui_InGameInfo.OnHpShake();
        sc_Ui_InGameInfo.ShowDamageBg();

        if (sc_Player.Hp <= 0) {
            GameStop();
            sc_YouDie.Show();
        }
    }


    public void btn_Move(EnumList.DIR _dir) {
        if (!bGamePlay) {
            return;
        }

        MoveDir = _dir;
        sc_Player.Move(_dir);
    }


    public void btn_PlayerIdle() {
        sc_Player.Idle();
    }


    public void btn_Jump() {
        if (!bGamePlay) {
            return;
        }

        sc_Player.Jump();
    }


    public void AttackStop() {
        sc_Player.Idle();
    }
    #endregion

    #region Weapon

    private bool isPlayerCtl() {
        return bGamePlay && sc_Player.bPlayerCtlState;
    }


    /// <summary>
    /// Each slot has its own cooldown. An empty magazine only shakes the bullet label and does not
    /// start the cooldown. A shot spends a bullet and starts the cooldown even when nothing is hit.
    /// </summary>
    public void btn_GunAttack(EnumList.DIR _dir, int _slot = 0) {
        if (!isPlayerCtl() || GunDelayTime[_slot] > 0) {
            return;
        }

        if (BulletCount[_slot] <= 0) {
            sc_Ui_InGameInfo.OnBulletShake();
            return;
        }

        int _gun = GunNum[_slot];
        GunDelayTime[_slot] = Stat.GetGunSpeed(_gun);

        BulletCount[_slot] -= 1;
        sc_Ui_InGameInfo.Bullet_Update(_slot, BulletCount[_slot]);
        sc_BulletCount.BulletCount_Update(sc_Player.Tm, sc_Player.Size.y, BulletCount[_slot], BulletTotal[_slot]);

        if (_dir == EnumList.DIR.None) {
            // With no direction given, aim at the side of the nearest living zombie on this floor.
            _dir = GetNearZombieDir();
        }

        UnitZombie _target = null;
        // The range is the starting bound and shrinks to each closer hit, so the nearest zombie
        // ahead wins: with range 5 and zombies 2 and 4 ahead, the one at 2 is hit.
        float _near = Stat.GetGunDist(_gun, _dir);
        int _floor = GetPlayerFloorNum();

        for (int i = 0; i < ZombieList.Count; i++) {
            if (!isZombieLiveOnFloor(i, _floor)) {
                continue;
            }

            float _dist = GetZombieFront(i, _dir);
            if (_dist >= 0 && _dist <= _near) {
                _near = _dist;
                _target = ZombieList[i];
            }
        }

        if (_target != null) {
            Vector2 _power = Stat.GetGunPower(_gun, GunLv[_slot]);
            // Random.Range on ints excludes its maximum, so the +1 makes both ends of the power
            // range possible.
            _target.Damage(Random.Range((int)_power.x, (int)_power.y + 1), _dir, Stat.GetGunStun(_gun));
        }
    }


    /// <summary>
    /// Unlike the gun, the hammer hits every living zombie ahead within its extent in the facing
    /// direction. The cooldown restarts even when nothing is hit.
    /// </summary>
    public void btn_Hammer() {
        if (!isPlayerCtl() || HammerDelayTime > 0) {
            return;
        }

        HammerDelayTime = Stat.GetHammerDelay(HammerNum);

        float _extent = Stat.GetHammerExtent(HammerNum);
        Vector2 _power = Stat.GetHammerPower(HammerNum, HammerLv);
        int _floor = GetPlayerFloorNum();

        for (int i = 0; i < ZombieList.Count; i++) {
            if (!isZombieLiveOnFloor(i, _floor)) {
                continue;
            }

            float _dist = GetZombieFront(i, MoveDir);
            if (_dist >= 0 && _dist <= _extent) {
                ZombieList[i].Damage(Random.Range((int)_power.x, (int)_power.y + 1), MoveDir, Stat.GetHammerStun(HammerNum));
            }
        }

        sc_Ui_InGameInfo.OnHammerTimer();
    }


    /// <summary>
    /// Heals a random amount within the item's power range, capped at HpMax.
    /// </summary>
    public void btn_Item() {
        if (!isPlayerCtl() || ItemDelayTime > 0) {
            return;
        }

        ItemDelayTime = Stat.GetItemTime(ItemNum, ItemLv);

        Vector2 _power = Stat.GetItemPower(ItemNum, ItemLv);
        sc_Player.Hp += Random.Range((int)_power.x, (int)_power.y + 1);
        if (sc_Player.Hp > sc_Player.HpMax) {
            sc_Player.Hp = sc_Player.HpMax;
        }

        sc_Ui_InGameInfo.OnItemTimer();
        sc_Ui_InGameInfo.Hp_Update(sc_Player.Hp);
    }


    /// <summary>
    /// The side of the nearest living zombie on the player's floor; with none, the way the player
    /// faces.
    /// </summary>
    private EnumList.DIR GetNearZombieDir() {
        EnumList.DIR _dir = MoveDir;
        float _near = float.MaxValue;
        Vector3 _pos = GetPlayerPos();
        int _floor = GetPlayerFloorNum();

        for (int i = 0; i < ZombieList.Count; i++) {
            if (!isZombieLiveOnFloor(i, _floor)) {
                continue;
            }

            Vector3 _zombiePos = ZombieList[i].Tm.position;
            // Squared distance is enough for comparing; on a tie the earlier zombie in the list is
            // kept.
            float _dist = (_zombiePos.x - _pos.x) * (_zombiePos.x - _pos.x) + (_zombiePos.y - _pos.y) * (_zombiePos.y - _pos.y);
            if (_dist < _near) {
                _near = _dist;
                _dir = (_zombiePos.x < _pos.x) ? EnumList.DIR.Left : EnumList.DIR.Right;
            }
        }

        return _dir;
    }


    // Distance from the player to zombie _n along _dir; negative when it is behind.
    private float GetZombieFront(int _n, EnumList.DIR _dir) {
        // Zombie at x 5, player at x 3: Right gives 2, Left gives -2. Any direction other than
        // Left or Right gives 0.
        return (ZombieList[_n].Tm.position.x - GetPlayerPosX()) * Info.GetRaydirInt(_dir, false);
    }


    /// <summary>
    /// A zombie counts only while its object is active, its HP is above 0 and it is on the given
    /// floor.
    /// </summary>
    private bool isZombieLiveOnFloor(int _n, int _floor) {
        return ZombieList[_n].gameObject.activeSelf && ZombieList[_n].CurrentHp > 0 && ZombieList[_n].FloorNum == _floor;
    }
    #endregion

    #region Zombie & Npc

    public int GetZombieCount() {
        return ZombieList.Count;
    }


    public Vector2 GetZombiePos_Vector2(int _n) {
        return ZombieList[_n].Tm.position;
    }


    public Vector4 GetZombieCollBoxSize(int _n) {
        return Info.GetCollBox(ZombieList[_n].Tm.position, ZombieList[_n].Size);
    }


    public void ZombieDamageKill(int _n) {
        ZombieList[_n].Kill();
    }


    public int GetNpcCount(EnumList.NPCTYPE _type) {
        if (_type == EnumList.NPCTYPE.All) {
            return NpcList.Count;
        }

        int _count = 0;
        for (int i = 0; i < NpcList.Count; i++) {
            if (NpcList[i].Type == _type) {
                _count += 1;
            }
        }
        return _count;
    }


    /// <summary>
    /// _n counts only NPCs of the given type, in list order; past the last one the result is null.
    /// </summary>
    public UnitNpc GetNpc(EnumList.NPCTYPE _type, int _n) {
        if (_type == EnumList.NPCTYPE.All) {
            return NpcList[_n];
        }

        int _count = 0;
        for (int i = 0; i < NpcList.Count; i++) {
            if (NpcList[i].Type == _type) {
                if (_count == _n) {
                    return NpcList[i];
                }
                _count += 1;
            }
        }
        return null;
    }


    /// <summary>
    /// This and the NPC helpers below use GetNpc's result directly, so _n must be below
    /// GetNpcCount(_type).
    /// </summary>
    public Vector2 GetNpcPos_Vector2(EnumList.NPCTYPE _type, int _n) {
        return GetNpc(_type, _n).Tm.position;
    }


    public float GetNpcPosX(EnumList.NPCTYPE _type, int _n) {
        return GetNpc(_type, _n).Tm.position.x;
    }


    public int GetNpcFloorNum(EnumList.NPCTYPE _type, int _n) {
        return Info.GetFloorNum(GetNpc(_type, _n).Tm.position.y);
    }


    public Vector4 GetCollBoxSize(EnumList.NPCTYPE _type, int _n) {
        UnitNpc _npc = GetNpc(_type, _n);
        return Info.GetCollBox(_npc.Tm.position, _npc.Size);
    }


    public void NpcDamage(EnumList.NPCTYPE _type, int _n, int _power, EnumList.DIR _dir) {
        GetNpc(_type, _n).Damage(_power, _dir);
    }
    #endregion

    #region Stage

    public bool isGamePlay() {
        return bGamePlay;
    }


    public void GameStop() {
        bGamePlay = false;
    }


    /// <summary>
    /// OR keeps stars saved from earlier runs: saved 101 and this run's 010 give 111. MaxStageNum
    /// only ever rises.
    /// </summary>
    public void StageComplete() {
        int _star = GetStageStar(PlayerNum, StageLv, CurrentStageNum) | StageStar;
        PlayerPrefs.SetInt(GetStageStarKey(PlayerNum, StageLv, CurrentStageNum), _star);

        // MaxStageNum is the stage after the highest one cleared.
        if (GetMaxStageNum() < CurrentStageNum + 1) {
            PlayerPrefs.SetInt("MaxStageNum", CurrentStageNum + 1);
        }
        PlayerPrefs.Save();

        go_StageClear.SetActive(true);
        sc_Ui_InGameInfo.ui_StageStar_Init(StageStar);
    }


    public int GetStageLv() {
        return StageLv;
    }


    public int GetCurrentStageNum() {
        return CurrentStageNum;
    }


    public int GetPlayerNum() {
        return PlayerNum;
    }


    public int GetMaxStageNum() {
        return PlayerPrefs.GetInt("MaxStageNum", 0);
    }


    public int GetStageStar(int _player, int _lv, int _stage) {
        return PlayerPrefs.GetInt(GetStageStarKey(_player, _lv, _stage), 0);
    }


    private string GetStageStarKey(int _player, int _lv, int _stage) {
        // Player 0, level 1, stage 3 gives "StageStar_0_1_3".
        return "StageStar_" + _player + "_" + _lv + "_" + _stage;
    }


    public void AddStar(int _n) {
        // Star 2 sets the value 4; picking the same star again changes nothing.
        StageStar |= 1 << _n;
        sc_Ui_InGameInfo.ShowStageStar(StageStar);
    }


    public int GetBlockNum(int _floor, float _x) {
        // Floor 2 at x 35 gives 2000 + 3 = 2003. The int cast truncates toward zero, so x -5 and x
        // 5 both give block 0.
        return _floor * FloorBlockCount + (int)(_x / Info.BlockSize);
    }


    public int GetItemKey(EnumList.TRIGGERITEMKEY _key) {
        return ItemKey[(int)_key];
    }


    public void AddItemKey(EnumList.TRIGGERITEMKEY _key, int _n) {
        ItemKey[(int)_key] += _n;

        // Only the Key type shows the key button; other key types only change the count.
        if (_key == EnumList.TRIGGERITEMKEY.Key) {
            sc_Ui_InGameInfo.ShowBtnKey();
        }
    }


    public void SetFootSound(Sound.SOUNDMENU _sound) {
        FootSound = _sound;
    }


    public Sound.SOUNDMENU GetFootSound() {
        return FootSound;
    }


    public void CameraAttach() {
        bCameraAttach = true;
    }


    public void CameraMoveStop() {
        bCameraAttach = false;
    }


    /// <summary>
    /// Shows only the next prologue page; past the last one every page stays hidden.
    /// </summary>
    public void NextPrologue() {
        // PrologueNum stops at the page count, and that index matches no page. With three pages,
        // calls show pages 1, 2, then none; page 0 is never shown by this method.
        if (PrologueNum < go_PrologueList.Length) {
            PrologueNum += 1;
        }

        for (int i = 0; i < go_PrologueList.Length; i++) {
            go_PrologueList[i].SetActive(i == PrologueNum);
        }
    }


    public void OnIngameEvent(GameObject _go, IngameEventList _list, int _n) {
        // Turns on every entry from _n to the end of the list; it never turns any off.
        for (int i = _n; i < _list.go_EventList.Length; i++) {
            _list.go_EventList[i].SetActive(true);
        }
    }


    public void OnTimeScale(float _value) {
        // The absolute value means a negative input still gives a non-negative time scale.
        Time.timeScale = Mathf.Abs(_value);
    }


    public void btn_GoMenu() {
        SceneManager.LoadScene("Menu");
    }


    public void GameObjectActive(GameObject _go, bool _state, float _delay) {
        StartCoroutine(IE_GameObjectActive(_go, _state, _delay));
    }


    protected IEnumerator IE_GameObjectActive(GameObject _go, bool _state, float _delay) {
        // WaitForSeconds waits in scaled time, so OnTimeScale changes how long this delay lasts.
        yield return new WaitForSeconds(_delay);
        _go.SetActive(_state);
    }
    #endregion

    #region SpeechBubble

    /// <summary>
    /// One bubble a place number: a new bubble for the same number removes the old one.
    /// </summary>
    public void ShowIconSpeechBubble(EnumList.SPEECHBUBBLETYPE _type, EnumList.TALK _talk, int _num, Transform _target, float _height) {
        GameObject _old;
        // The null test also skips a bubble that has already been destroyed.
        if (SpeechBubbleList.TryGetValue(_num, out _old) && _old != null) {
            Destroy(_old);
        }

        GameObject go = CreateSpeechBubble(_type);
        go.GetComponent<FollowText>().SetCamera_Init(gameCamera, uiCamera);
        go.GetComponent<SpeechBubble>().Show(EnumList.DIR.Up, _talk, _target, _height);

        SpeechBubbleList[_num] = go;
    }


    /// <summary>
    /// Placed once at a fixed point, not tracked by place number, and destroyed after _time
    /// seconds.
    /// </summary>
    public void ShowIconSpeechBubble_Ui(EnumList.SPEECHBUBBLETYPE _type, EnumList.TALK _talk, EnumList.DIR _dir, Vector3 _pos, float _time) {
        GameObject go = CreateSpeechBubble(_type);
        go.GetComponent<SpeechBubble>().Show(_dir, _talk, null, 0);
        go.GetComponent<FollowText>().SetPos(_pos);

        Destroy(go, _time);
    }


    private GameObject CreateSpeechBubble(EnumList.SPEECHBUBBLETYPE _type) {
        // The prefab path ends in the type's number, and the bubble is parented under the UI root.
        GameObject go = Instantiate(Resources.Load("Prefab/Ngui/Icon_SpeechBubble" + (int)_type), tm_Ui.position, Quaternion.identity) as GameObject;
        go.transform.parent = tm_Ui;
        return go;
    }
    #endregion

    #region BaseInfo

    public int GetBaseInfo(EnumList.BASEINFOTYPE _type) {
        return BaseInfo[(int)_type];
    }


    /// <summary>
    /// Either adds to or replaces the value, then refreshes the money and cash labels when a HUD
    /// exists. Nothing is saved until Save_BaseInfo runs.
    /// </summary>
    public void SetBaseInfo(EnumList.BASEINFOTYPE _type, int _value, bool _add) {
        if (_add) {
            BaseInfo[(int)_type] += _value;
        }
        else {
            BaseInfo[(int)_type] = _value;
        }

        // The store runs without the HUD.
        if (sc_Ui_InGameInfo != null) {
            sc_Ui_InGameInfo.ui_MoneyUpdate(BaseInfo[(int)EnumList.BASEINFOTYPE.Money_0]);
            sc_Ui_InGameInfo.ui_CashUpdate(BaseInfo[(int)EnumList.BASEINFOTYPE.CashCount]);
        }
    }


    private void Load_BaseInfo() {
        for (int i = 0; i < BaseInfo.Length; i++) {
            BaseInfo[i] = PlayerPrefs.GetInt(((EnumList.BASEINFOTYPE)i).ToString(), 0);
        }
    }


    public void Save_BaseInfo() {
        for (int i = 0; i < BaseInfo.Length; i++) {
            PlayerPrefs.SetInt(((EnumList.BASEINFOTYPE)i).ToString(), BaseInfo[i]);
        }
        PlayerPrefs.Save();
    }


    public bool GetAllStageLv() {
        return BaseInfo[(int)EnumList.BASEINFOTYPE.AllStageLv] > 0;
    }


    /// <summary>
    /// Real time since start-up, so pauses and changes to timeScale do not affect it.
    /// </summary>
    public float GetAddVideoTime() {
        return Time.realtimeSinceStartup - VideoTimeStart;
    }


    /// <summary>
    /// Adds the whole seconds since the last save to both free-reward counts; the fraction carries
    /// over.
    /// </summary>
    public void SaveAddVideTime() {
        // After 125.7 seconds, 125 is added to both counts and the start moves forward by 125, so
        // the 0.7 carries into the next save.
        int _s = (int)GetAddVideoTime();

        csKey.SetVideoTime(csKey.VIDETIMELIST.FreeMoney, csKey.GetVideoTime(csKey.VIDETIMELIST.FreeMoney) + _s);
        csKey.SetVideoTime(csKey.VIDETIMELIST.StoreAd, csKey.GetVideoTime(csKey.VIDETIMELIST.StoreAd) + _s);

        VideoTimeStart += _s;
    }
    #endregion
}
