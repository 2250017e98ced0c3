/*
 * Holds the number a Sequence element carries, which is matched against a target's neededId.
 */
using UnityEngine;

public class SequenceElementScript : MonoBehaviour
{
    public int id;
}
