/*
 * Copies the serialized MagicData list into a static field on enable, so getRandomData and getData
 * by asset name read that list; getData throws when no asset name matches.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MagicList : ScriptableObject{
    [SerializeField]
    List<MagicData> List;
    static List<MagicData> _List = new List<MagicData>();
    private void OnEnable(){
        _List = List;
    }

    public static MagicData getRandomData(){
        int roll = new System.Random().Next(_List.Count);
        return _List[roll];
    }

    public static MagicData getData(string name){
        foreach(MagicData data in _List){
            if(data.name == name){
                return data;
            }
        }
        throw new Exception("MagicDataが見つかりません(" + name + ")");
    }
}
