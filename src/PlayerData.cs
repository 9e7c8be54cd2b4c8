using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding player parameters; OnEnable copies its list into the static _List so code such as
/// TeamData.test can read PlayerData._List[0].
/// </summary>
public class PlayerData : ScriptableObject
{
    public static List<PlayerParam> _List;
    public List<PlayerParam> List = new List<PlayerParam>();

    void OnEnable()
    {
        // Shares the list itself rather than a copy; the last asset enabled sets it.
        _List = List;
    }
}
