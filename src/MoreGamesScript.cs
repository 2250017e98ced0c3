/*
 * Once the panel is first active, Start fetches the list at url through WWW and passes any error
 * message to GameController.Error. Otherwise it deserializes the XML into GameItem.MoreGamesList
 * and clones one item per entry under itself, each button opening that entry's install link.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the other-games panel from the list at url.
/// </summary>
public class MoreGamesScript : MonoBehaviour
{
    public string url;
    public GameObject itemPrefab;

    void Start()
    {
        StartCoroutine(LoadList());
    }

    IEnumerator LoadList()
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            GameController.Instance.Error(www.error);
            yield break;
        }
        GameItem.MoreGamesList games = (GameItem.MoreGamesList)new XmlSerializer(typeof(GameItem.MoreGamesList)).Deserialize(new StringReader(www.text));
        foreach (GameItem.GameElement game in games.list)
        {
            GameItem item = Instantiate(itemPrefab, transform, false).GetComponent<GameItem>();
            item.SetupElement(game);
            item.GetComponent<Button>().onClick.AddListener(item.GoToinstallLink);
        }
    }
}
