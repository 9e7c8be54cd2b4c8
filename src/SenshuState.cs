using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// At end of turn, deals damage scaled by the state's action factor, multiplied by 1.5 for each
/// task in the unbroken run by the state's user from the state's own task onward, then removes the
/// state.
/// </summary>
class SenshuState : StateScript
{
    public override async UniTask endTurn(StateArgs args)
    {
        float factor = args.state.task.action.factor;
        bool after = false;
        // Scanning stays inactive until the state's task; after that, a task by another user ends
        // the run.
        foreach (Task task in args.timeline.tasks)
        {
            if (task == args.state.task)
            {
                after = true;
            }

            // If the state's task was made by the state's user, it counts too; factor 20 with one
            // more same-user task gives 20 × 1.5 × 1.5 = 45.
            if (after && task.user == args.state.user)
            {//敵が連続する場合も考えて、味方だけのときに1.5倍2,3倍と言うものであるとする。
                factor *= 1.5f;//一応designのファイアと互換性を保つ
            }

            if (after && task.user != args.state.user)
            {
                break;
            }
        }

        Debug.Log("ターンの最後の固定だめーじをくらぇぇぇ");
        await args.ui.showLog("ターンの最後のだめーじをくらぇぇぇ");

        Actor target = args.target;
        // The factor is truncated to int when passed, so 33.75 becomes 33.
        await target.singleDamage(args.state.task, args.ui, 0, 0, 0, (int)factor, ElementType.Nomal);

        target.battleStatus.RemState(args.state);



    }
}
