/*
 * Self-targeting magic that gives the caster a buff or a debuff state depending on where its task
 * stands in the timeline.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

class Jackpot : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("運命よここに出でよ！");
        await args.ui.showLog("運命が今ここに！");
        int count = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task == task)
                break;
            count++;
        }
        StateData state = null;
        // count is the task's zero-based slot; slots 4, 9, 14 and so on (every fifth) get the
        // buff, and all others get the debuff.
        if (count % 5 == 4)
        {
            state = StateList.getData("JackpotBuffState");
        }
        else
        {
            state = StateList.getData("JackpotDebuffState");
        }
        State state1 = new State(args.task.user, state, null);
        
        args.task.user.battleStatus.AddState(state1);
    }
    

    public override TargetType targetType
    {
        get
        {
            return TargetType.Self;
        }
    }
}
