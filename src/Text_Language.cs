using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in five languages, read from the tab-separated Resources/Text_Language;
/// DataList[n] is text number n + 2. They are loaded on first read, so labels that read them while
/// the scene loads find them.
/// </summary>
public class Text_Language
{
    public class Data
    {
        public string English;
        public string Korea;
        public string ChineseSimplified;
        public string ChineseTraditional;
        public string Japan;
    }

    private List<Data> dataList;

    public List<Data> DataList
    {
        get
        {
            if (dataList == null)
            {
                Load();
            }
            return dataList;
        }
    }

    public void Load()
    {
        dataList = new List<Data>();

        // Blank texts are rows of tabs, so only truly empty lines are dropped.
        string[] _lines = Resources.Load<TextAsset>("Text_Language").text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        // Row 0 is the header.
        for (int i = 1; i < _lines.Length; i++)
        {
            string[] _cell = _lines[i].Split('\t');

            Data _data = new Data();
            _data.English = _cell[0];
            _data.Korea = _cell[1];
            _data.ChineseSimplified = _cell[2];
            _data.ChineseTraditional = _cell[3];
            _data.Japan = _cell[4];
            dataList.Add(_data);
        }
    }
}
