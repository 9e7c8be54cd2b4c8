using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Boosts damage while its holder keeps using the matching action, and ends as soon as another
/// action deals damage.
/// </summary>
class IchinenseiiState : StateScript
{
    public override async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        await UniTask.Yield();

        if (task.action.name == "一念誠意")
        {
            await ui.showLog("正拳突きのルーティーン！");
            await ui.showLog("ダメージ1.2倍！");
            // Multiplied as a double and truncated: 55 becomes 66.
            return (int)(damage * 1.2);
        }

        // A different action removes the state; that hit's damage passes through unchanged.
        target.battleStatus.RemState(state);

        return damage;
    }
}
