/*
 * Holds inspector-assigned references to the magic, sub-magic, attack and state lists and to
 * monster and player data; it has no logic of its own.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class LoadActionData : MonoBehaviour
{
    [SerializeField] private MagicList migiclist;

    [SerializeField] private SubMagicList submigiclist;

    [SerializeField] private AttackList attacklist;
    
    [SerializeField] private StateList statelist;

    [SerializeField] private MonsterData monsterdata;
    
    [SerializeField] private PlayerData playerdata;

    
}
