/*
 * Holds per-language string tables set in the inspector and serves the translated text and font
 * for the selected language. Only the first instance is kept as Instance; later copies destroy
 * their GameObject. Start chooses the language: the base code in the editor, and otherwise the
 * stored index or, on first launch, the system locale. Each SetLanguage overload saves the chosen
 * index to PlayerPrefs under "SetLanguage" and fires localizingAction so listeners can refresh.
 * ExportData and ImportData write and read localizeCode and localizeList as JSON wrapped in
 * LocalizeData.
 */
using UnityEngine;
using GalberioLibs;
using LitJson;
using System.Collections.Generic;
using System.IO;

public class Localization : MonoBehaviour {

    public static Localization Instance;

    public List<LocalizeInfo> localizeList;
    public List<string> localizeCode;
    public string baseLanguageCode = "en";

    private LocalizeInfo selectLanguage;

    /// <summary>
    /// Position of the selected language in localizeList, and the value saved to PlayerPrefs.
    /// </summary>
    public int selectedIndex;

    /// <summary>
    /// Raised after each language change that finds a non-empty list; it is not raised when the
    /// list is null or empty.
    /// </summary>
    public System.Action localizingAction;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            DestroyObject(gameObject);
        }
    }

    // Use this for initialization
    void Start () {

        // In the editor the base code is always used, and any saved choice is ignored.
        if(Application.isEditor)
        {
            SetLanguage(baseLanguageCode);
        }
        else
        {
            string systemCode = Util.GetCurrentLocale().ToString();

            if (!PlayerPrefs.HasKey("SetLanguage"))
            {
                SetLanguage(systemCode);
            }
            else
            {
                // The saved index is re-checked by SetLanguage(int); a value past the end of the
                // list falls back to entry 0.
                SetLanguage(PlayerPrefs.GetInt("SetLanguage", 0));
            }
        }
    }
	
    public void SetLanguage(int index)
    {
        if(null != localizeList && localizeList.Count > 0)
        {
            // An index at or past Count selects nothing here, so the else branch falls back to the
            // first entry.
            selectLanguage = localizeList.Count > index ? localizeList[index] : null;

            if (null != selectLanguage)
            {
                selectedIndex = localizeList.IndexOf(selectLanguage);
            }
            else
            {
                selectLanguage = localizeList[0];
                selectedIndex = 0;
            }

            PlayerPrefs.SetInt("SetLanguage", selectedIndex);
            PlayerPrefs.Save();

            if (null != localizingAction)
            {
                localizingAction();
            }
        }
    }

    public void SetLanguage(string code)
    {
        if (null != localizeList && localizeList.Count > 0)
        {
            // Matches by substring: the first entry whose languageCode occurs anywhere in code.
            // For example, "en-US" matches an entry coded "en", so list order decides ties.
            selectLanguage = localizeList.Find(a => code.Contains(a.languageCode));

            if (null != selectLanguage)
            {
                selectedIndex = localizeList.IndexOf(selectLanguage);
            }
            else
            {
                selectLanguage = localizeList[0];
                selectedIndex = 0;
            }

            // Saving here, even when the code came from the system locale, means later launches
            // read the stored index instead of the locale.
            PlayerPrefs.SetInt("SetLanguage", selectedIndex);
            PlayerPrefs.Save();

            if (null != localizingAction)
            {
                localizingAction();
            }
        }
    }

    /// <summary>
    /// text의 코드에 해당하는 내용을 리턴해주지만 언어에 따라 뷸리언과 맞지 않는 처리들을 리턴값을 바로 사용하지 않는다.
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public string Get(string code)
    {
        if (null != selectLanguage)
        {
            LocalizeContent result = selectLanguage.localizeContent.Find(a => a.code.Equals(code));

            if (null != result)
            {
                // Stored text holds literal backslash-n pairs, which are turned into real line
                // breaks. An unknown code falls through and returns the code itself, converted the
                // same way.
                return result.content.Replace("\\n", "\n");
            }
        }

        return code.Replace("\\n", "\n");
    }

    /// <summary>
    /// 지역화가 처리되어있는 폰트를 리턴해준다.
    /// </summary>
    /// <returns></returns>
    public Font GetFont()
    {
        if (null != selectLanguage)
        {
            return selectLanguage.font;
        }

        // Null before any language is selected, or when the list was empty.
        return null;
    }

    public string GetSelectLanguage()
    {
        if(null != selectLanguage)
        {
            return selectLanguage.languageCode;
        }

        // Falls back to baseLanguageCode while nothing is selected.
        return baseLanguageCode;
    }

    /// <summary>
    /// 지역화 처리 값을 Asset폴더에 생성해준다.
    /// </summary>
    public void ExportData()
    {
        string code = string.Empty;
        string localize = string.Empty;

        if (null != localizeCode)
        {
            // Each list is turned into a JSON string, and those strings are then serialized again
            // inside LocalizeData, so the file is JSON that holds JSON strings.
            code = JsonMapper.ToJson(localizeCode);
        }

        if (null != localizeList)
        {
            localize = JsonMapper.ToJson(localizeList);
        }

        LocalizeData data = new LocalizeData();
        data.code = code;
        data.localize = localize;

        string contents = JsonMapper.ToJson(data);

        // Relative path, resolved against the working directory. The time stamp in the file name
        // makes each export a new file instead of overwriting the last one.
        string path = "Assets/Resources/Language/";
        Directory.CreateDirectory(path);
        File.WriteAllText(string.Format("{0}{1}.txt", path, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")), contents);
    }

    /// <summary>
    /// Export를 통해 생성된 파일을 가져온다
    /// </summary>
    /// <param name="textData"></param>
    public void ImportData(TextAsset textData)
    {
        if (null != textData)
        {
            LocalizeData contents = JsonMapper.ToObject<LocalizeData>(textData.text);

            if (null != contents)
            {
                // An empty field leaves its list unchanged. Importing does not reselect a language
                // or raise localizingAction.
                if (!string.IsNullOrEmpty(contents.code))
                {
                    localizeCode = JsonMapper.ToObject<List<string>>(contents.code);
                }

                if (!string.IsNullOrEmpty(contents.localize))
                {
                    localizeList = JsonMapper.ToObject<List<LocalizeInfo>>(contents.localize);
                }
            }
        }
    }
}

/// <summary>
/// One language: its display name, the code that SetLanguage(string) matches against, its font, and
/// its code-to-text pairs.
/// </summary>
[System.Serializable]
public class LocalizeInfo
{
    public string languageName;
    public string languageCode;
    public Font font;
    public List<LocalizeContent> localizeContent;
}

[System.Serializable]
public class LocalizeImage
{
    public string languageCode;
    public Sprite sprite;
    public Sprite spriteIOS;
}

[System.Serializable]
public class LocalizeMesh
{
    public string languageCode;
    public Mesh mesh;
    public Mesh meshIOS;
}

[System.Serializable]
public class LocalizeContent
{
    public string code;
    public string content;
}

/// <summary>
/// Wrapper written by ExportData; both fields hold JSON text rather than objects.
/// </summary>
[System.Serializable]
public class LocalizeData
{
    public string code;
    public string localize;
}
