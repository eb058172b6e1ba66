/*
 * Shows a speech-bubble icon once a unit walks into this object's collider rectangle, then
 * deactivates itself. For Type Player it tests the player, shows the bubble at the player's
 * transform using the player's height and calls OnSpeech. For Type Npc it scans the NPCs instead.
 * Any other Type does nothing.
 */
using UnityEngine;

public class Trigger_SpeechBubble : MonoBehaviour 
{
    public EnumList.UNITTYPE            Type;
    public EnumList.SPEECHBUBBLETYPE    SpeechBubble_Type;
    public EnumList.TALK                Talk_Type = EnumList.TALK.Help;

    private Vector2 StartPos;
    private Vector2 EndPos;

    void FixedUpdate()
    {
        if (Type == EnumList.UNITTYPE.Player)
        {
            if (GetAreaEnter(Manager.Instance.GetPlayerPos_Vector2()))
            {
                Manager.Instance.ShowIconSpeechBubble(SpeechBubble_Type, Talk_Type,
                                                      Manager.Instance.GetPlayerBlockNum(),
                                                      Manager.Instance.sc_Player.transform,
                                                      Manager.Instance.sc_Player.Size.y);

                Manager.Instance.sc_Player.OnSpeech();

                gameObject.SetActive(false);
            }
        }
        else if (Type == EnumList.UNITTYPE.Npc)
        {
            // The loop covers only i = 0, so only NPCs of the type with value 0 are scanned.
            for (int i = 0; i < 1; ++i)
            {
                EnumList.NPCTYPE _type = (EnumList.NPCTYPE)i;
                int _npcCount = Manager.Instance.GetNpcCount(_type);

                for (int k = 0; k < _npcCount; ++k)
                {
                    if (GetAreaEnter(Manager.Instance.GetNpcPos_Vector2(_type, k)))
                    {
                        Manager.Instance.ShowIconSpeechBubble(SpeechBubble_Type, Talk_Type,
                                                              Manager.Instance.GetNpcFloorNum(_type, k),
                                                              Manager.Instance.GetNpc(_type, k).transform,
                                                              Manager.Instance.GetNpc(_type, k).Size.y);

                        // Deactivation does not end the current loop, so every NPC inside the
                        // rectangle on this step gets its own bubble.
                        gameObject.SetActive(false);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The rectangle is rebuilt on each enable, so moving the object while it is disabled takes
    /// effect on the next enable.
    /// </summary>
    void OnEnable()
    {
        Area_Init();
    }

    void Area_Init()
    {
        Vector3 _size   = GetComponent<BoxCollider>().size;
        Vector3 _center = GetComponent<BoxCollider>().center;
        Vector2 _pos = new Vector2(transform.position.x + _center.x, transform.position.y + _center.y);

        StartPos.x  = _pos.x - _size.x * 0.5f;
        EndPos.x    = _pos.x + _size.x * 0.5f;
        StartPos.y  = _pos.y - _size.y * 0.5f;
        EndPos.y    = _pos.y + _size.y * 0.5f;
    }

    public bool GetAreaEnter(Vector2 _pos)
    {
        // The comparisons are strict, so a point exactly on an edge counts as outside.
        if (StartPos.x < _pos.x && EndPos.x > _pos.x && StartPos.y < _pos.y && EndPos.y > _pos.y)
        {
            return true;
        }
        return false;
    }
}
