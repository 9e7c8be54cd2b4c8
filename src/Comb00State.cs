/*
 * Passes damage through unchanged, but ends the state when its holder deals damage with an action
 * of another name.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Comb00State : StateScript
{
    //コンボが切れる処理をつくる
    public override async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        // A hit from the "Comb00" action itself keeps the state; anything else removes it before
        // the log.
        if (task.action.name != "Comb00")
        {
            target.battleStatus.RemState(state);
            await ui.showLog("コンボが切れた！");
        }
        return damage;
    }
}
