/*
 * One-shot trigger that fires when the player, or human NPC 0, first enters the TriggerBase
 * rectangle, depending on Type. It then hands this object and info_Evenet to Manager.OnIngameEvent
 * and stops checking.
 */
using UnityEngine;

public class Trigger_IngameEventKey : TriggerBase 
{
    public EnumList.UNITTYPE   Type;
    public IngameEventList  info_Evenet;

    private bool bActive = true;

    void Start()
    {
        // Area_Init is called in Start, so TriggerBase.Awake has already set Tm; Start runs only
        // once, so re-enabling does not re-arm the trigger.
        bActive = true;
        Area_Init();
    }

    void FixedUpdate()
    {
        if (!bActive)
        {
            return;
        }

        switch (Type)
        {
            case EnumList.UNITTYPE.Player:
                if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
                {
                    bActive = false;
                    Manager.Instance.OnIngameEvent(gameObject, info_Evenet, 0);
                }
                break;

            case EnumList.UNITTYPE.Npc:
                if (GetAreaEnter(Manager.Instance.GetNpcPos_Vector2(EnumList.NPCTYPE.Human, 0)))
                {
                    bActive = false;
                    Manager.Instance.OnIngameEvent(gameObject, info_Evenet, 0);
                }
                break;

            default:
                break;
        }
    }
}
