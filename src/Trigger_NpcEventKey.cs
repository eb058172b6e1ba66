/*
 * One-shot trigger that fires when NPC 0 of any type enters the TriggerBase rectangle, checked
 * every frame with no floor test. It optionally raises info_Evenet and plays info_Show on that
 * NPC's ShowPlay component. In stages 25 and 32 it also shows a 10 s timer above the NPC.
 */
using UnityEngine;
using System.Collections;

public class Trigger_NpcEventKey : TriggerBase 
{
    public IngameEventList  info_Evenet;
    public Info_ShowInfo    info_Show;

    private bool bActive = true;

    void Start()
    {
        bActive = true;
        Area_Init();
    }

    void Update()
    {
        if (!bActive)
        {
            return;
        }

        if (GetAreaEnter(Manager.Instance.GetNpcPos_Vector2(EnumList.NPCTYPE.All, 0)))
        {
            bActive = false;

            if (info_Evenet != null)
            {
                Manager.Instance.OnIngameEvent(gameObject, info_Evenet, 0);
            }

            if (info_Show != null)
            {
                // When info_Show is set, the NPC object needs a ShowPlay component.
                Manager.Instance.GetNpc(EnumList.NPCTYPE.All, 0).GetComponent<ShowPlay>().OnShowPlay(info_Show);
            }

            OnStageEvent();
        }
    }

    private void OnStageEvent()
    {
        int _num = Manager.Instance.GetCurrentStageNum();

        switch (_num)
        {
            case 25:
            case 32:
                Manager.Instance.sc_IconList.ShowTimer(Manager.Instance.GetNpc(EnumList.NPCTYPE.All, 0).Tm, 10, -0.5f);
                break;
        }
    }

    private void DelayEvent_key()
    {
        Manager.Instance.AddItemKey(EnumList.TRIGGERITEMKEY.Key, 1);
    }

    private void OnDelayEvent(Delegate_Void _event, float _delay) 
    {
        StartCoroutine(IE_DelayEvent(_event, _delay));
    }

    /// <summary>
    /// The delegate runs after the wait only while this object is active and the game is in play.
    /// </summary>
    protected IEnumerator IE_DelayEvent(Delegate_Void _evnet, float _dealy) 
    {
        yield return new WaitForSeconds(_dealy);

        if (gameObject.activeSelf && Manager.Instance.isGamePlay())
        {
            _evnet();
        }
    }
}
