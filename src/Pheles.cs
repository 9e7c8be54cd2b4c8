/*
 * Enemy-targeting magic that shows a log line, then calls singleDamage on the target with only the
 * task and UI.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

/// <summary>
/// ペレスの魔法
/// </summary>
class Pheles : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("光をも寄せ付けぬ一撃！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
    
    public override TargetType targetType
    {
        get { return TargetType.Enemy; }
    }
}
