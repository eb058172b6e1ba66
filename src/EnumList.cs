/// <summary>
/// The game's shared enums.
/// </summary>
public static class EnumList
{
    public enum CAMERACTL { Start, Stop, }

    public enum BTNLIST
    {
        btn_MoveLeft,
        btn_MoveRight,
        btn_Attack,
        btn_Jump,
        btn_Hammer,
        btn_Item,
        btn_Prologue,
        btn_attackL,
        btn_attackR,
        btn_GunAttack0_AutoDir,
        btn_GunAttack1_AutoDir,
        btn_tuto_GunAttack2,
    }

    public enum DIR { None, Left, Right, Up, Down, }

    public enum AXIS { X, Y, Z, }

    /// <summary>
    /// All is the first value, so a UNITTYPE field left at its default is All.
    /// </summary>
    public enum UNITTYPE { All, Player, Npc, Zombie, }

    public enum NPCTYPE { Human, Animal, All, }

    public enum ANIMATIONLIST { event0, }

    /// <summary>
    /// CreateSpeechBubble appends this value's number to the prefab path, so Talk loads
    /// Icon_SpeechBubble0.
    /// </summary>
    public enum SPEECHBUBBLETYPE { Talk, }

    public enum TALK { Help, Smile, Arrow_Left, }

    /// <summary>
    /// Manager's ItemKey array has one slot per value, indexed by the value's number.
    /// </summary>
    public enum TRIGGERITEMKEY { Electric, Key, }

    public enum CAMERASHAKE { strong, }

    /// <summary>
    /// Manager sizes BaseInfo by this count and saves each entry under its name, so renaming a
    /// value changes its PlayerPrefs key.
    /// </summary>
    public enum BASEINFOTYPE { Money_0, CashCount, AllStageLv, }

    public enum EQUIPWEAPON { Gun0, Gun1, }
}
