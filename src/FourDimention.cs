/*
 * Magic that puts a FourDimentionState, built with the caster and this task, on the target's
 * battle status; it deals no damage itself.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
class FourDimention : MagicScript
{
    public Task task;

    public override async UniTask exec(ActionArgs args)
    {

        Debug.Log("よじげんぽけっとぅ！");
        await args.ui.showLog("次元を跨ぎ攻撃する！");
        
        StateData state = StateList.getData("FourDimentionState");
        State state1 = new State(args.task.user, state, args.task);
        args.task.target.battleStatus.AddState(state1);
        
        
    }
}
