/*
 * Parses a table of translated strings from an XML text asset into nested dictionaries, and
 * returns text and fonts for the language picked from the device settings. Awake first chooses the
 * language code, then parses the table, then raises OnGetSystemLanguage once, so subscribers can
 * set themselves up before they ask for text. When GetLocalizationText gets an empty result it
 * tries a second lookup under "en". An empty result there is logged and returned as an empty
 * string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UFLocalization : UFSingleton<UFLocalization>
{
    #region field
    public delegate void LocalizationEvent(string str);
    /// <summary>
    /// Static, so a subscriber must attach before this object's Awake runs, or it misses the single
    /// call made from Init.
    /// </summary>
    public static event LocalizationEvent OnGetSystemLanguage;

    //采用xml格式做为语言表
    public Font chineseFont;
    public Font englishFont;
    public TextAsset localization;
    private string _curLanguage = "en";
    /// <summary>
    /// The parser fills the outer key from each row's id attribute and the inner key from each
    /// child element's tag name. The value is that element's text.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> localizationDic = new Dictionary<string, Dictionary<string, string>>();
    #endregion

    #region propery
    public string curLanguage
    {
        get { return _curLanguage; }
    }
    #endregion

    #region building method
    private void Awake()
    {
        Init();
    }
    #endregion

    #region method
    void Init()
    {
        _curLanguage = GetSystemLanguage();

        ParseLocalizationXML(localization);

        //因为内容组件需要初始化的关系，需要比取文字事件方法调用稍前一点
        if (OnGetSystemLanguage != null)
        {
            OnGetSystemLanguage(curLanguage);
        }

    }

    /// <summary>
    /// Every language not listed, including Unknown, falls back to "en".
    /// </summary>
    string GetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese: return "zh";
            case SystemLanguage.ChineseSimplified: return "zh";
            case SystemLanguage.ChineseTraditional: return "zh";
            case SystemLanguage.English: return "en";
            case SystemLanguage.Japanese: return "ja";
            case SystemLanguage.Korean: return "ko";
            case SystemLanguage.French: return "fr";
            case SystemLanguage.German: return "de";
            case SystemLanguage.Italian: return "it";
            case SystemLanguage.Spanish: return "es";
        }
        return "en";
    }

    #region Others Method
    public string GetLocalizationText(string localization_id)
    {
        string returnData = string.Empty;
        Dictionary<string, string> row;
        // An id with no row reads as an empty row, so it is logged below as missing.
        if (!localizationDic.TryGetValue(localization_id, out row))
        {
            row = new Dictionary<string, string>();
        }
        row.TryGetValue(curLanguage, out returnData);
        // Null and empty are treated alike, so a row with an empty element for a language counts
        // as missing for it.
        if (returnData == null || returnData == string.Empty)
        {
            row.TryGetValue("en", out returnData);
        }
        if (returnData == null || returnData == string.Empty)
        {
            Debug.LogError("缺少本地化文件ID: " + localization_id);
            return string.Empty;
        }
        // The table stores line breaks as the two characters backslash and n. They become the
        // platform newline only here, after the empty checks.
        returnData = returnData.Replace("\\n", Environment.NewLine);
        return returnData;
    }

    /// <summary>
    /// Returns null for any other FontType, and also when the matching font field was never
    /// assigned in the inspector.
    /// </summary>
    public Font GetFont(FontType fontType)
    {
        Font font = null;
        switch (fontType)
        {
            case FontType.Chinese:
                font = chineseFont;
                break;

            case FontType.English:
                font = englishFont;
                break;
        }
        return font;
    }
    #endregion

    #region ********************Parse XML********************
    private void ParseLocalizationXML(TextAsset localeText)
    {
        if (localeText == null)
        {
            Debug.LogError("语言文件为空");
            return;
        }
        string xmlText = localeText.text;

        XMLReader xmlReader = new XMLReader();
        // Expects the document's first child to hold one element per text row. Each row has an id
        // attribute and one child element per language.
        XMLNode table = xmlReader.read(xmlText).children[0] as XMLNode;
        foreach (XMLNode idNode in table.children)
        {
            //获取每一行的数据
            Dictionary<string, string> row = new Dictionary<string, string>();
            foreach (XMLNode langNode in idNode.children)
            {
                // Add throws on a tag repeated within one row, and the Add below throws on a
                // repeated id. Rows therefore need unique ids and one element per language.
                row.Add(langNode.tagName, langNode.cdata);
            }

            localizationDic.Add(idNode.attributes["id"], row);
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Compares against the code chosen in Init, so the result follows the device language.
    /// </summary>
    public bool IsChinese()
    {
        return curLanguage == "zh";
    }
}
