/*
 * Holds a serialised UnityEvent whose listeners are set in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactable : MonoBehaviour
{
    public UnityEvent Action;
}
