/*
 * Copies the serialized AttackData list into a static field when the asset is enabled, so the
 * static random and by-name lookups read whichever AttackList asset was enabled last.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AttackList : ScriptableObject{
    [SerializeField]
    List<AttackData> List;
    static List<AttackData> _List = new List<AttackData>();
    private void OnEnable(){
        _List = List;
    }

    public static AttackData getRandomData(){
        int roll = new System.Random().Next(_List.Count);
        return _List[roll];
    }

    public static AttackData getData(string name){
        foreach(AttackData data in _List){
            if(data.name == name){
                return data;
            }
        }
        throw new Exception("AttackDataが見つかりません(" + name + ")");
    }
}
