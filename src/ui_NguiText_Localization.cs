/*
 * Sets the attached UILabel's text on enable. In ChangeText mode it fetches a row from Manager's
 * language table through the static GetLocalizationText. In LoadText mode it picks the TextList
 * entry whose LanguageList entry matches the device's system language.
 */
using System.Collections.Generic;
using UnityEngine;


[ExecuteInEditMode]
public class ui_NguiText_Localization : MonoBehaviour {
    public enum TYPE {
        LoadText,
        ChangeText,
    }

    public TYPE Type = TYPE.ChangeText;
    public int TextNum;
    public List<SystemLanguage> LanguageList = new List<SystemLanguage>();
    public List<string> TextList = new List<string>();

    private int LanguageNum = 1;

    private UILabel Label;
	
    private void Awake() {
        Label = GetComponent<UILabel>();
    }


    private void OnEnable () {
        LanguageUpdate();
    }


    public void LanguageUpdate() {
        int _n = TextNum - 2;

        if (_n < 0) {
            _n = 0;
        }

        // Label comes from Awake; without a UILabel on the object, nothing is changed.
        if (Label == null) {
            return;
        }

        if (Type == TYPE.ChangeText) {
            Label.text = GetLocalizationText(TextNum, LanguageNum);
        }
        else {
                // 시스템 언어에 맞춘 텍스트
            SystemLanguage _language = Application.systemLanguage;

            // LanguageList and TextList are parallel lists, and the first match wins. With no
            // match the label keeps its current text.
            for (int i = 0; i < LanguageList.Count; i++) {
                if (LanguageList[i] == _language) {
                    Label.text = TextList[i];
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Text numbers are offset by 2: 5 reads row 3, while 0, 1 and 2 all read row 0. Numbers past
    /// the table return an empty string. The column is chosen by Manager.Instance.Text_LanguageNum,
    /// and values outside 0 to 5 also return an empty string.
    /// </summary>
    public static string GetLocalizationText(int _textNum, int _languageNum) {
        int _n = _textNum - 2;

        if (_n < 0) {
            _n = 0;
        }

        int Count = Manager.Instance.Text_Language.DataList.Count;

        if (Count <= _n) {
            return string.Empty;
        }

        switch (Manager.Instance.Text_LanguageNum) {
            case 0:
                return Manager.Instance.Text_Language.DataList[_n].English;
            case 1:
                return Manager.Instance.Text_Language.DataList[_n].Korea;
            case 2:
                return Manager.Instance.Text_Language.DataList[_n].ChineseSimplified;
            case 3:
                return Manager.Instance.Text_Language.DataList[_n].ChineseTraditional;
            case 4:
                return Manager.Instance.Text_Language.DataList[_n].Japan;
            case 5:
                return Manager.Instance.Text_Language.DataList[_n].ChineseSimplified;
        }

        return string.Empty;
    }
}
