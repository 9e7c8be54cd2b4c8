/*
 * Halves each hit the holder takes until n reaches zero, two hits by default.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DualProtectState : StateScript
{
    /// <summary>
    /// Number of hits still to be halved.
    /// </summary>
    int n = 2;

    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
        int count = 0;
        foreach (State st in args.target.battleStatus.states)
        {
            if (st.name == "DualProtectState")
            {
                count++;
            }
        }
        // With two or more DualProtectState entries on the holder, this instance gains two hits
        // and args.state is removed, so the copies fold into one counter.
        if (count >= 2)
        {
            n += 2;
            args.target.battleStatus.RemState(args.state);
        }
    }

    public override async UniTask<int> OnReciveDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        n--;
        await UniTask.Yield();
        if (n == 0)
        {
            // Removal happens before the return, so the hit that empties n is still halved.
            target.battleStatus.RemState(state);
        }
        await ui.showLog("ダメージが50%軽減された！");
        // Truncated: 101 damage becomes 50.
        return (int)(damage * 0.5f);
    }

}
