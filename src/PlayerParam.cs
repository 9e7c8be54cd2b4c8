/*
 * Plain serializable record of a player character's stats, skills, items, and front and back
 * images; data only.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerParam
{
    public string name;
    public List<SkillParam> skills;
    public List<PlayerItem> items;
    public int atk;
    public int dfn;
    public int matk;
    public int mdfn;
    public int sp;
    public int hp;
    public Texture2D image;
    public Texture2D backImage;
}
