/*
 * Enemy attack that logs, shows a UI line, and deals Burn-element single-target damage, passing
 * the attacker's Matk to singleDamage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 敵が使う燃焼魔法
/// </summary>
class EnemyBurnMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("敵の燃焼魔法！");
        await args.ui.showLog("敵の燃焼魔法！");
        await args.task.target.singleDamage(args.task, args.ui, 
            args.task.user.battleStatus.Matk, 0, 0, 0, ElementType.Burn);
    }
}
