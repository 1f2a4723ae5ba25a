using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.IO;

/// <summary>
/// Static string table loaded from StreamingAssets/Languages/strings-&lt;code&gt;.xml. Keys are
/// lowercased and whitespace is collapsed.
/// </summary>
public class Language : MonoBehaviour
{
    private static string basePath
    {
        get
        {
            // Only GetFilePath uses this, and its result is then overwritten.
            return "file://" + Application.dataPath;
        }
    }
    private static string streamingAssetsPath
    {
        get
        {
            string pathToAssets = "/StreamingAssets";
            return basePath + pathToAssets;
        }
    }


    //Store Default Language
    public static string DEFAULT_LANGUAGE = "en";
    //Init current language with default one
    public static string currentLanguageCode = DEFAULT_LANGUAGE;
    //Language Component Reference
    static Language languageComponent;


    /// Dicitionary Containing All Strings
    static Dictionary<string, string> m_strings;

    /// A Signal Based Event Fires When Language Is Changed
    public static VoidDelegate onLanguageChanged = null;
    public delegate void VoidDelegate();

    /// Change language
    /// ISO 639-1 code of language: http://en.wikipedia.org/wiki/List_of_ISO_639-1_codes
    public static void ChangeLanguage(string countryCode)
    {
        currentLanguageCode = countryCode;

        // The dictionary is replaced only once loading finishes. For URL paths that happens in a
        // later frame.
        string filePath = GetFilePath(countryCode);
        LoadXMLToDictionary(filePath);
    }

    /// Helper Method to Get Path To File (It Also Applies Prefix/ Pathforamt)
    /// This means depending on the platform it will return a "File:///" prefixed path or nothing (note reading from appdata is not implemented).
    /// File name
    /// Path with file system prefix if required
    private static string GetFilePath(string countryCode)
    {
        string fileName = streamingAssetsPath + "/Languages/strings-" + countryCode + ".xml";
        fileName = Path.Combine(Application.streamingAssetsPath, "Languages/strings-" + countryCode + ".xml");

        return fileName;
    }

    /// Helper Method To Determine If The File Will Be Loaded With WWW (running on device) or System.IO (running in the editor).
    /// File name to check
    /// True/False
    private static bool RequiresWWWLoad(string filePath)
    {
        // A path with a URL scheme is streamed through WWW, and any other path is read from disk
        // synchronously.
        return filePath.Contains("://");
    }

    /// Loads The XML File
    /// This is the only method which contains platform spesific impelementations, for now only PC/Editor mode and *WEB are supported, other implementations don't have a newline method.
    /// File Name To Load
    /// String Contents of the file
    private static void LoadXMLToDictionary(string filePath)
    {
        // Load file
        string fileString = string.Empty;

        // Determine if we need to load from a file:// path or not
        if (RequiresWWWLoad(filePath))
        {
            // Load from www
            Language lC = languageComponent = new GameObject("Language").AddComponent<Language>();
            // Keeps the loader alive across scene loads until its coroutine finishes and destroys
            // it.
            DontDestroyOnLoad(lC.gameObject);
            lC.StartCoroutine(lC.LoadWWWXMLToDictionaryAndDestroy(filePath));
        }
        else
        {
            // Load from file
            fileString = File.ReadAllText(filePath);

            // Parse to Dictionary - Single Frame
            ParseToStringsDictionary(fileString);
        }
    }

    private System.Collections.IEnumerator LoadWWWXMLToDictionaryAndDestroy(string filePath)
    {
        WWW www = new WWW(filePath);
        yield return www;

        // Parse to Dictionary - Multiracinf frames
        ParseToStringsDictionary(www.text);

        // Clean Up
        Destroy(gameObject);
    }

    /// Parse to Strings Dictionary
    private static void ParseToStringsDictionary(string textAssetString)
    {
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(textAssetString);
        // Takes every <string> element under the first <resources>.
        XMLNodeList nodeList = node.GetNodeList("resources>0>string");
        // Reuses the existing dictionary, so anything holding a reference sees the new language.
        if (m_strings != null)
        {
            m_strings.Clear();
        }
        else
        {
            m_strings = new Dictionary<string, string>();
        }
        for (int i = 0; i < nodeList.Count; i++)
        {
            XMLNode stringNode = nodeList[i] as XMLNode;
            // Dictionary.Add throws on a duplicate name attribute, which stops parsing before the
            // change event fires.
            m_strings.Add(stringNode.GetValue("@name"), stringNode.GetValue("_text"));
        }

        OnLanguageChanged();
    }


    public static string GetDictionaryValue(string key)
    {
        // Ensure correct language is loaded
        if ((m_strings == null || m_strings.Count == 0) && !languageComponent)
        {
            // Loads the current language on first use, unless a load is under way. Until an
            // asynchronous load finishes, the lookup falls through to the raw key.
            ChangeLanguage(currentLanguageCode);
        }

        // Prepare string
        string preParsed = Regex.Replace(key.ToLower().Replace("\'", string.Empty).Replace("\\n", " "), "\\s+", " ");
        if ((m_strings != null) && (m_strings.ContainsKey(preParsed)))
            return TagsParser.ParseString(m_strings[preParsed.ToLower()]);
        else
            return TagsParser.ParseString(key);
    }



    public static void OnLanguageChanged()
    {
        if (onLanguageChanged != null)
        {
            onLanguageChanged();
        }
    }

}
