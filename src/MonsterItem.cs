/*
 * Serializable pair of an ActionData and a float DropPer, editable in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class MonsterItem
{
    [SerializeField] public ActionData data;
    [SerializeField] public float DropPer;
}
