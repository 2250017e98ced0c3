using UnityEngine;

/// <summary>
/// A Sequence level: elements start in the root places and go to the target places in the order
/// that the targets' neededId give. Levels are lines of Resources/SequenceLevels.txt, "roots;targets".
/// </summary>
public class SequenceLevel : MonoBehaviour
{
    public GameObject containerPrefab, elementPrefab;

    public void SetupLevel(string world, int level)
    {
        string[] line = Resources.Load<TextAsset>("SequenceLevels").text.Split('\n')[(world[world.Length - 1] - '1') * 15 + level - 1].Trim().Split(';');
        string[] roots = line[0].Split(','), targets = line[1].Split(',');
        for (int i = 0; i < roots.Length; i++)
        {
            SequenceContainer place = AddPlace("RootPlaces", i, -1);
            place.nestedElement = Instantiate(elementPrefab, place.transform, false);
            place.nestedElement.name = roots[i];
            place.nestedElement.GetComponent<SequenceElementScript>().id = int.Parse(roots[i]);
        }
        for (int i = 0; i < targets.Length; i++)
        {
            AddPlace("TargetPlaces", i, int.Parse(targets[i]));
        }
    }

    SequenceContainer AddPlace(string places, int index, int neededId)
    {
        GameObject place = Instantiate(containerPrefab, transform.Find(places), false);
        place.name = index.ToString();
        place.transform.localPosition = new Vector2(index * 100f, 0);
        place.GetComponent<SequenceContainer>().neededId = neededId;
        return place.GetComponent<SequenceContainer>();
    }

    /// <summary>
    /// Puts the right element into the first target place that lacks it; a wrong element there
    /// goes back to a free root place.
    /// </summary>
    public void Hint()
    {
        foreach (SequenceContainer target in transform.Find("TargetPlaces").GetComponentsInChildren<SequenceContainer>())
        {
            if (target.nestedElement != null && target.nestedElement.GetComponent<SequenceElementScript>().id == target.neededId)
                continue;
            if (target.nestedElement != null)
            {
                foreach (SequenceContainer root in transform.Find("RootPlaces").GetComponentsInChildren<SequenceContainer>())
                {
                    if (root.nestedElement == null)
                    {
                        root.Place(target.nestedElement);
                        break;
                    }
                }
            }
            foreach (SequenceElementScript element in GetComponentsInChildren<SequenceElementScript>())
            {
                if (element.id == target.neededId)
                {
                    target.Place(element.gameObject);
                    return;
                }
            }
        }
    }

    public void Block()
    {
        foreach (SequenceContainer container in GetComponentsInChildren<SequenceContainer>())
        {
            container.enabled = false;
        }
    }
}
