/*
 * Counts endTask calls and, on the fifth one (n == 4), runs the "DoomsDaySub" magic from the
 * state's user against the holder, then removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DoomsDayState : StateScript
{
    int n = 0;
    public override async UniTask endTask(StateArgs args)
    {
        BattleStatus st = args.target.battleStatus;

        if (n == 4)
        {
            await args.ui.showLog("DoomsDayの遅延効果発動！");

            var mag = MagicList.getData("DoomsDaySub").getInstance();
            // Builds a fresh Task so the sub-magic runs with the state's user as caster and the
            // holder as target.
            ActionArgs actionArgs = new ActionArgs(new Task(mag, args.state.user, args.target, null, null), args.timeline, args.ui);
            await mag.exec(actionArgs);

            st.RemState(args.state);
        }
        // Calls before the fifth only advance the counter.
        n++;

        await UniTask.Yield();
    }
}
