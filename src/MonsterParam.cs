/*
 * Plain serializable record of a monster's name, skills, stats and image; it holds data and no
 * logic.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterParam
{
    public string name;
    public List<SkillParam> skills;
    public int atk;
    public int dfn;
    public int matk;
    public int mdfn;
    public int sp;
    public int hp;
    public int size;
    public Texture2D image;
    public int comType;
    public int baseExp;
}
