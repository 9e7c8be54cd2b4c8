using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry asset whose OnEnable publishes its StateData list to a static field, so getData can
/// find entries by asset name from anywhere.
/// </summary>
public class StateList : ScriptableObject
{
    [SerializeField]
    List<StateData> List;

    void OnEnable()
    {
        // Static fields are shared, so the last StateList enabled sets the list used by every
        // lookup.
        _List = List;
    }

    [SerializeField] static List<StateData> _List = new List<StateData>();

    /// <summary>
    /// Linear search returning the first asset whose name matches; an unknown name throws.
    /// </summary>
    public static StateData getData(string name)
    {
        foreach (StateData i in _List)
        {
            if (i.name == name)
            {
                return i;
            }
        }

        throw new System.Exception("StateDataが見つかりません(" + name + ")");
    }
}
