/*
 * Turns presses on an on-screen button into calls on Manager, choosing the calls by Type. A press
 * stores the held state, restarts go_Parent and fires one-shot actions such as jump or next
 * prologue; a release returns movement to idle or stops the attack. While the button is held,
 * Update repeats the movement, gun attack, hammer and item actions every frame, so Hammer and Item
 * fire on the press and again on each held frame.
 */
using UnityEngine;

public class Ctl_Button : MonoBehaviour
{
    public EnumList.BTNLIST Type = EnumList.BTNLIST.btn_MoveLeft;
    public GameObject go_Parent;
    private bool bPressed = false;

    float TutoTime = 0;

    public void Init()
    {
        // Clearing the held state stops Update's per-frame actions without a release event.
        bPressed = false;
    }

    public void OnPress(bool pressed)
    {
        bPressed = pressed;

        // Only the move buttons and btn_Attack react to release; the other types do nothing here.
        if (!bPressed)
        {
            switch (Type)
            {
                case EnumList.BTNLIST.btn_MoveLeft:
                case EnumList.BTNLIST.btn_MoveRight:
                    Manager.Instance.btn_PlayerIdle();
                    break;
                case EnumList.BTNLIST.btn_Attack:
                    Manager.Instance.AttackStop();
                    break;
                case EnumList.BTNLIST.btn_Jump:
                    break;
                case EnumList.BTNLIST.btn_tuto_GunAttack2:
                    break;
            }
        }
        else
        {
            // Runs for every press before the type's action, and the action still runs when
            // go_Parent is missing.
            ui_Select();

            switch (Type)
            {
                case EnumList.BTNLIST.btn_MoveLeft:
                case EnumList.BTNLIST.btn_MoveRight:
                    break;
                case EnumList.BTNLIST.btn_Attack:
                    break;
                case EnumList.BTNLIST.btn_Jump:
                    Manager.Instance.btn_Jump();
                    break;

                case EnumList.BTNLIST.btn_Hammer:
                    Manager.Instance.btn_Hammer();
                    break;
                case EnumList.BTNLIST.btn_Prologue:
                    Manager.Instance.NextPrologue();
                    break;
                case EnumList.BTNLIST.btn_Item:
                    Manager.Instance.btn_Item();
                    break;
            }
        }
    }

    void Update()
    {
        // Runs once per frame while held, so these actions repeat at the frame rate until
        // OnPress(false) or Init.
        if (bPressed)
        {
            switch (Type)
            {
                case EnumList.BTNLIST.btn_MoveRight:
                    Manager.Instance.btn_Move(EnumList.DIR.Right);
                    break;
                case EnumList.BTNLIST.btn_MoveLeft:
                    Manager.Instance.btn_Move(EnumList.DIR.Left);
                    break;
                case EnumList.BTNLIST.btn_attackL:
                    Manager.Instance.btn_GunAttack(EnumList.DIR.Left);
                    break;
                case EnumList.BTNLIST.btn_attackR:
                    Manager.Instance.btn_GunAttack(EnumList.DIR.Right);
                    break;
                // The auto-direction buttons pass DIR.None plus index 0 or 1 as the second
                // argument.
                case EnumList.BTNLIST.btn_GunAttack0_AutoDir:
                    Manager.Instance.btn_GunAttack(EnumList.DIR.None, 0);
                    break;
                case EnumList.BTNLIST.btn_GunAttack1_AutoDir:
                    Manager.Instance.btn_GunAttack(EnumList.DIR.None, 1);
                    break;

                case EnumList.BTNLIST.btn_Attack:
                    break;
                case EnumList.BTNLIST.btn_Jump:
                    break;
                case EnumList.BTNLIST.btn_Hammer:
                    Manager.Instance.btn_Hammer();
                    break;
                case EnumList.BTNLIST.btn_Item:
                    Manager.Instance.btn_Item();
                    break;
                // Each held frame both fires gun attack index 1 and calls the tutorial's
                // btn_CloseTuto_2.
                case EnumList.BTNLIST.btn_tuto_GunAttack2:
                    Manager.Instance.btn_GunAttack(EnumList.DIR.None, 1);
                    Manager.Instance.sc_Tuto.btn_CloseTuto_2();
                    break;
            }
        }
        
    }

    private void OnEnable()
    {
        TutoTime = 0;
    }

    void ui_Select()
    {
        if (go_Parent == null)
        {
            Debug.LogError("Ctl_Button go_Parent Null");
            return;
        }

        // Turning the parent off and on in the same frame makes Unity run OnDisable and then
        // OnEnable on its active components.
        go_Parent.SetActive(false);
        go_Parent.SetActive(true);
    }
}
