/*
 * Moves this object onto the child of its parent named after the current language, at Start and on
 * each LangChanged; the last instance to Awake is the one moved.
 */
using UnityEngine;

public class LanguageOutline : MonoBehaviour {
    public static LanguageOutline instance;

    // Use this for initialization
    void Awake () {
        instance = this;
	}
    void Start () {
        LangChanged(LangManager.currentLangStrings.Language);
    }
    public static void LangChanged (string language) {
        instance.transform.position = instance.transform.parent.Find(language).position;
    }
}
