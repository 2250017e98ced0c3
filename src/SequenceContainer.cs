/*
 * A drop target for Sequence elements that takes a drop only while it is enabled and empty. Place
 * moves the element here from whichever container held it, plays the placement sound, and then has
 * InGameController check the result.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SequenceContainer : MonoBehaviour, IDropHandler
{
    public GameObject nestedElement;
    public int neededId;

    public void OnDrop(PointerEventData eventData)
    {
        if (enabled && nestedElement == null)
            Place(eventData.pointerDrag);
    }

    /// <summary>
    /// The element leaves its old container and nests here.
    /// </summary>
    public void Place(GameObject element)
    {
        // When the element's parent is not a container, such as during setup, there is no old slot
        // to clear.
        SequenceContainer oldContainer = element.transform.parent.GetComponent<SequenceContainer>();
        if (oldContainer)
            oldContainer.nestedElement = null;
        element.transform.SetParent(transform, false);
        nestedElement = element;
        SoundEngine.PlaySound(SoundEngine.Sound.ElementPlaced);
        InGameController.Instance.CheckResult();
    }
}
