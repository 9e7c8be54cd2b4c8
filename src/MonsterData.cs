/*
 * Copies its MonsterParam list into a static field on enable, so getRandomEnemy can build an Enemy
 * from a uniformly chosen entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MonsterData : ScriptableObject{
    public List<MonsterParam> List = new List<MonsterParam>();
    public static List<MonsterParam> _List;

    private void OnEnable(){
        _List = List;
    }
    public static Enemy getRandomEnemy(){
        int roll = new System.Random().Next(_List.Count);
        return new Enemy(_List[roll]);
    }
}
