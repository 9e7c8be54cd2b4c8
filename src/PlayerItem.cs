/*
 * Serializable wrapper holding a single ActionData, so it shows as a field in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class PlayerItem
{
    [SerializeField] public ActionData Item;
}
