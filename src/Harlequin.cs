/*
 * Shows a log line, then calls singleDamage on the target with only the task and UI.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Harlequin : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("ふざけた一撃？！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
