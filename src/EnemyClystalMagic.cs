/*
 * Enemy attack dealing Crystal-element single-target damage with the attacker's Matk; it writes
 * only a debug log and no UI line.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 敵が使う結晶魔法
/// </summary>
class EnemyClystalMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("敵の結晶魔法をくらぇぇぇ！");
        await args.task.target.singleDamage(args.task, args.ui, 
            args.task.user.battleStatus.Matk, 0, 0, 0, ElementType.Crystal);
    }
}
