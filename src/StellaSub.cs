/*
 * Logs a debug line, then calls singleDamage on the target with only the task and UI.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

class StellaSub : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("宇宙がぁ！うたってくぅれているぅうう！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
