/*
 * Self-targeting magic that buffs or debuffs the caster depending on whether its one-based
 * timeline slot is a prime listed in sosu.
 */
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;

class Raise : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("運命に身を委ねRAISEする！");
        int count = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task == task)
                break;
            count++;
        }
        StateData state = null;
        int[] sosu = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37, 41, 43, 47, 53, 59, 61, 67, 71, 73, 79, 83, 89, 97 };

        // Example: zero-based slot 4 gives 5, which is prime, so buff; slot 3 gives 4, so debuff.
        // One-based positions above 97 always get the debuff.
        if (Array.IndexOf(sosu, count + 1)>= 0) {
            state = StateList.getData("RaiseBuffState");
        }
        else
        {
            state = StateList.getData("RaiseDebuffState");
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
