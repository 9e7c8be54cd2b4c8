using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// On the third endTask call (n == 2), damages the holder once through the state's task and removes
/// the state; endTurn only yields.
/// </summary>
class StellaState : StateScript
{
    int n = 0;
    public override async UniTask endTask(StateArgs args)
    {

        BattleStatus st = args.target.battleStatus;

        if (n == 2)
        {
            await args.ui.showLog("宇宙がぁうたってくれているぅ！");
            await args.target.singleDamage(args.state.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);

            st.RemState(args.state);
        }

        // Earlier calls only advance the counter.
        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {

        await UniTask.Yield();
    }


}
