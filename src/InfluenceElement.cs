/*
 * A tile of the Influence puzzle that flips its own on state and the states of other tiles under
 * the same parent, then has InGameController check whether every tile is on.
 */
using UnityEngine;

public class InfluenceElement : MonoBehaviour
{

    /// <summary>
    /// an array of id`s in our targetPlaces, that need to get swapped
    /// </summary>
    public int[] siblings;
    public bool isOn;
    public GameObject shadowPrefab;

    /// <summary>
    /// Call whenewer you want to swap elements.
    /// </summary>
    public void SwapSiblingsAndMe()
    {
        // siblings holds child indexes under this tile's parent, each of which must be below its
        // child count. A shadow is sent from this tile to each flipped one and tinted when that
        // tile turns on; as first child of the root it is drawn behind the rest of the UI.
        isOn = !isOn;
        transform.GetChild(0).GetChild(0).gameObject.SetActive(isOn);

        foreach (int i in siblings)
        {
            bool wasOn = transform.parent.GetChild(i).GetComponent<InfluenceElement>().isOn;
            transform.parent.GetChild(i).GetComponent<InfluenceElement>().isOn = !wasOn;
            transform.parent.GetChild(i).GetChild(0).GetChild(0).gameObject.SetActive(!wasOn);


            GameObject shadow = Instantiate(shadowPrefab, transform.root, false);
            shadow.transform.position = transform.position;
            shadow.transform.SetAsFirstSibling();
            shadow.GetComponent<ShadowScript>().target = transform.parent.GetChild(i).position;
            if (!wasOn)
                shadow.GetComponent<UnityEngine.UI.Image>().color = new Color32(83, 0, 0, 105);
        }
        SoundEngine.PlaySound(SoundEngine.Sound.ElementPlaced);
        InGameController.Instance.CheckResult();
    }
}
