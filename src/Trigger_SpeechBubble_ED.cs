/*
 * Editor-only label: outside play mode, each enable writes the referenced trigger's Type,
 * SpeechBubble_Type and Talk_Type into a TextMesh, for example "Player / Talk / Help". In play
 * mode the component disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Trigger_SpeechBubble_ED : MonoBehaviour 
{
    public TextMesh sc_TextMesh;
    public Trigger_SpeechBubble sc_Trigger_SpeechBubble;

    void OnEnable()
    {
        if (Application.isPlaying)
        {
            enabled = false;
            return;
        }

        if (sc_Trigger_SpeechBubble == null)
        {
            return;
        }

        if (sc_TextMesh == null)
        {
            return;
        }

        string _str = sc_Trigger_SpeechBubble.Type.ToString() + " / " + sc_Trigger_SpeechBubble.SpeechBubble_Type.ToString() + " / " + sc_Trigger_SpeechBubble.Talk_Type.ToString();
        sc_TextMesh.text = _str;
    }
}
