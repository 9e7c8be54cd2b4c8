using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry asset for SubMagicData, published to a static list on OnEnable, with lookup by asset
/// name and a uniform random pick.
/// </summary>
public class SubMagicList : ScriptableObject
{
    [SerializeField]
    List<SubMagicData> List;

    void OnEnable()
    {
        // The last SubMagicList enabled sets the list shared by every lookup.
        _List = List;
    }

    [SerializeField] static List<SubMagicData> _List = new List<SubMagicData>();

    /// <summary>
    /// Returns the first asset whose name matches and throws if none does.
    /// </summary>
    public static SubMagicData getData(string name)
    {
        foreach (SubMagicData i in _List)
        {
            if (i.name == name)
            {
                return i;
            }
        }

        throw new System.Exception("SubMagicDataが見つかりません(" + name + ")");
    }

    public static SubMagicData getRandom()
    {
        // Next(Count) is uniform over 0 to Count - 1; on an empty list it returns 0, and the
        // indexer then throws.
        int num = new System.Random().Next(_List.Count);
        return _List[num];
    }

}
