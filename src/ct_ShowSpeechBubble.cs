/*
 * Shows a timed series of speech bubbles from Info, one at a time, each attached under tm_Ui. Each
 * entry waits its ShowTime after the previous bubble or after enable, then plays the open sound,
 * replaces the previous bubble with a new prefab chosen by its Type, sets up the bubble's cameras,
 * and passes Dir, Talk, tm_ui_Attach and Hegiht to SpeechBubble.Show.
 */
using UnityEngine;

[System.Serializable]
public class st_ShowSpeechBubbleInfo
{
    public float ShowTime;
    public float Hegiht;
    public EnumList.SPEECHBUBBLETYPE Type;
    public EnumList.TALK Talk;
    public EnumList.DIR Dir = EnumList.DIR.Up;
}

// 지정된 시간 말풍선 부착 
public class ct_ShowSpeechBubble : MonoBehaviour
{
    public Camera gameCamera;
    public Camera uiCamera;
    public Transform tm_Ui;
    public Transform tm_ui_Attach;
    public st_ShowSpeechBubbleInfo[] Info;
    GameObject go_SpeechBubble;
    
    float PlayTime = 0;
    int ShowNum = 0;

    void OnEnable()
    {
        DestroySpeechBubble();

        PlayTime = 0;
        ShowNum = 0;
    }
        
    void Update()
    {
        PlayTime += Time.deltaTime;

        // After the last entry nothing more happens, and the last bubble stays up.
        if (ShowNum < Info.Length && PlayTime > Info[ShowNum].ShowTime)
        {
            //소리
            Sound.Instance.Play(Sound.SOUNDMENU.SpeechBubbleOpen);

            // The prefab path ends in the Type's enum number, so a Type value of 2 loads
            // Prefab/Ngui/Icon_SpeechBubble2.
            DestroySpeechBubble();

            //부착 시킬 부모 기준으로 머리위에 생성
            go_SpeechBubble = Instantiate(Resources.Load("Prefab/Ngui/Icon_SpeechBubble" + (int)Info[ShowNum].Type), 
                tm_Ui.position, Quaternion.identity) as GameObject;
            //tm_ui위에 생성 시키며 부착
            go_SpeechBubble.transform.parent = tm_Ui;
            
            go_SpeechBubble.GetComponent<FollowText>().SetCamera_Init(gameCamera, uiCamera);
            go_SpeechBubble.GetComponent<SpeechBubble>().Show(Info[ShowNum].Dir, Info[ShowNum].Talk, tm_ui_Attach, Info[ShowNum].Hegiht);
            ShowNum++;
            PlayTime = 0;            
        }
    }

    void DestroySpeechBubble()
    {
        if (go_SpeechBubble != null)
        {
            Destroy(go_SpeechBubble);
        }
    }
}
