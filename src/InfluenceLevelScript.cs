using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An Influence level: lines of Resources/InfluenceLevels.txt, "siblings;taps". It starts with every
/// element on and the taps applied, so the same taps turn every element on again.
/// </summary>
public class InfluenceLevelScript : MonoBehaviour
{
    public GameObject elementPrefab;
    public int hintsShown;
    private int[] taps;

    public void SetupLevel(string world, int level)
    {
        string[] line = Resources.Load<TextAsset>("InfluenceLevels").text.Split('\n')[(world[world.Length - 1] - '1') * 15 + level - 1].Trim().Split(';');
        string[] siblings = line[0].Split('|');
        taps = Array.ConvertAll(line[1].Split(','), int.Parse);
        InfluenceElement[] elements = new InfluenceElement[siblings.Length];
        for (int i = 0; i < siblings.Length; i++)
        {
            GameObject element = Instantiate(elementPrefab, transform.Find("TargetPlaces"), false);
            element.name = i.ToString();
            element.transform.localPosition = new Vector2(i * 100f, 0);
            elements[i] = element.GetComponent<InfluenceElement>();
            elements[i].siblings = Array.ConvertAll(siblings[i].Split(','), int.Parse);
            elements[i].isOn = true;
            element.GetComponent<Button>().onClick.AddListener(elements[i].SwapSiblingsAndMe);
        }
        foreach (int tap in taps)
        {
            elements[tap].isOn = !elements[tap].isOn;
            foreach (int sibling in elements[tap].siblings)
            {
                elements[sibling].isOn = !elements[sibling].isOn;
            }
        }
        foreach (InfluenceElement element in elements)
        {
            element.transform.GetChild(0).GetChild(0).gameObject.SetActive(element.isOn);
        }
    }

    /// <summary>
    /// Counts one more hint, then taps that many of the solution's taps.
    /// </summary>
    public IEnumerator ShowHint()
    {
        hintsShown++;
        for (int i = 0; i < hintsShown && i < taps.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);
            transform.Find("TargetPlaces").GetChild(taps[i]).GetComponent<InfluenceElement>().SwapSiblingsAndMe();
        }
    }
}
