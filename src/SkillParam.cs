/*
 * Serializable pairing of an ActionData with a customName for one skill.
 */
using UnityEngine;

[System.Serializable]
public class SkillParam
{
    [SerializeField] public ActionData data;
    [SerializeField] public string customName;
}
