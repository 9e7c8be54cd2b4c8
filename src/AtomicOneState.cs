/*
 * At end of turn, shows a line and deals damage to the target of the task stored on the state (not
 * args.target), then removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class AtomicOneState : StateScript
{
    public override async UniTask endTurn(StateArgs args)
    {
        BattleStatus st = args.target.battleStatus;
        Debug.Log("I am... ");
        await args.ui.showLog("I am ...");

        Task task = args.state.task;
        await task.target.singleDamage(task, args.ui, 0, 0, 0, 0, ElementType.Nomal);

        st.RemState(args.state);
    }
}
