/*
 * Shows one entry of a list of other games: SetupElement copies the name in upper case, downloads
 * the picture in a coroutine and keeps the link that GoToinstallLink opens. MoreGamesList and
 * GameElement describe the XML the list is read from, with the downloaded Sprite left out of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.IO;

public class GameItem : MonoBehaviour
{



    public Text gameName;
    public Image img;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the first child of its parent hides its Divider.
    /// </summary>
    public bool isFirstItem
    {
        set
        {
            transform.Find("Divider").gameObject.SetActive(!value);
        }
    }

    private string Link;

    [System.Serializable]
    public class MoreGamesList
    {
        [XmlElement(ElementName = "GameElement", Type = typeof(GameElement))]
        public GameElement[] list;
    }

    [Serializable]
    public class GameElement
    {

        [XmlElement]
        public string Name;
        [XmlElement]
        public string IMGURL;
        [XmlIgnore]
        public Sprite IMG;
        [XmlElement]
        public string Link;
    }

    IEnumerator GetImage(string imgUrl)
    {
        WWW www = new WWW(imgUrl);

        // Waits for the download; the sprite covers the whole texture with its pivot at the
        // bottom-left corner.
        yield return www;
        var sprite = Sprite.Create(
            www.texture,
            new Rect(0, 0, www.texture.width, www.texture.height),
            Vector2.zero);

        img.sprite = sprite;
    }

    public void SetupElement(GameElement el)
    {
        gameName.text = el.Name.ToUpper();
        StartCoroutine(GetImage(el.IMGURL));

        Link = el.Link;

        isFirstItem = transform.GetSiblingIndex() == 0;

    }

    public void GoToinstallLink()
    {
        Application.OpenURL(Link);
    }

}
