/*
 * At end of turn, shows a warning and damages the holder using the timeline's first task and the
 * holder's Size, then removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DeathDanceState : StateScript
{
    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
    }
    public override async UniTask endTurn(StateArgs args)
    {

        Debug.Log("死へのリミットが迫る！");
        await args.ui.showLog("死へのリミットが迫る！");

        // Requires at least one task in the timeline, since index 0 is read directly.
        await args.target.singleDamage(args.timeline.tasks[0], args.ui, 50, 50, args.target.battleStatus.Size, 20, ElementType.Nomal);

        args.target.battleStatus.RemState(args.state);
    }
}
