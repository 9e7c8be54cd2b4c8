/*
 * Enemy magic that puts a StellaState, built with this caster and task, on the target's battle
 * status instead of dealing damage directly.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

class Stella : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("宇宙がぁ！うたってくぅれているぅうう！");
        await args.ui.showLog("星の光が降り注ぐ！");
        StateData state = StateList.getData("StellaState");
        State state1 = new State(args.task.user, state, args.task);
        args.task.target.battleStatus.AddState(state1);
    }

    

    

    public override TargetType targetType
    {
        get
        {
            return TargetType.Enemy;
        }
    }
}
