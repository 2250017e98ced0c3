/*
 * Loads every language's texts once at Awake from the Languages resource through XmlSerializer,
 * and keeps the set named by the saved "Language" preference in a static field that other scripts
 * read. setLanguage switches that set, stores the choice, and then tells LanguageOutline and
 * GameController to refresh.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Holds the translations read from Resources/Languages.xml and the current one, saved as
/// "Language".
/// </summary>
public class LangManager : MonoBehaviour
{
    public static LangManager Instance;
    public static LangStrings currentLangStrings;

    public class Languages
    {
        [XmlElement(ElementName = "LangStrings", Type = typeof(LangStrings))]
        public LangStrings[] list;
    }

    private Languages languages;

    void Awake()
    {
        Instance = this;
        languages = (Languages)new XmlSerializer(typeof(Languages)).Deserialize(new StringReader(Resources.Load<TextAsset>("Languages").text));
        // When the saved name matches no LangStrings.Language, currentLangStrings is null.
        currentLangStrings = GetStrings(PlayerPrefs.GetString("Language", "English"));
    }

    LangStrings GetStrings(string lang)
    {
        foreach (LangStrings strings in languages.list)
        {
            if (strings.Language == lang)
                return strings;
        }
        return null;
    }

    public void setLanguage(string lang)
    {
        currentLangStrings = GetStrings(lang);
        PlayerPrefs.SetString("Language", lang);
        LanguageOutline.LangChanged(lang);
        GameController.Instance.ChangeLanguage();
    }
}
