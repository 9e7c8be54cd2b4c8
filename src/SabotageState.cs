using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Lowers two different stats, picked at random, by 30% on the first endTask call and restores both
/// at endTurn. The chosen indices and the per-stat drops persist in fields between the two calls.
/// Index 0 is Atk, 1 is Dfn, 2 is Matk and 3 is Mdfn.
/// </summary>
class SabotageState : StateScript
{
    int n = 0;
    /// <summary>
    /// One slot per stat index, holding the drop actually applied so resetSt can add it back.
    /// </summary>
    int[] debuffs = new int[4];
    int index1 = 0;
    int index2 = 0;

    /// <summary>
    /// Lowers the stat for index by 30%, truncated; e.g. Atk 50 loses 15. Indices outside 0 to 3
    /// change nothing.
    /// </summary>
    async UniTask buff(Actor target, UI ui, int index)
    {
        float factor = 0.3f;

        BattleStatus st = target.battleStatus;

        switch (index)
        {
            case 0:
                int atkDebuff = (int)(st.Atk * factor);
                int beforeAtk = st.Atk;
                st.Atk -= atkDebuff;
                // Stores the observed drop rather than the computed one.
                debuffs[index] = beforeAtk - st.Atk;
                Debug.Log(target.name + "の攻撃力がさがった！");
                await ui.showLog(target.name + "の攻撃力がさがった！");
                break;
            case 1:
                int dfnDebuff = (int)(st.Dfn * factor);
                int beforeDfn = st.Dfn;
                st.Dfn -= dfnDebuff;
                debuffs[index] = beforeDfn - st.Dfn;
                Debug.Log(target.name + "の防御力がさがった！");
                await ui.showLog(target.name + "の防御力がさがった！");
                break;
            case 2:
                int matkDebuff = (int)(st.Matk * factor);
                int beforeMatk = st.Matk;
                st.Matk -= matkDebuff;
                debuffs[index] = beforeMatk - st.Matk;
                Debug.Log(target.name + "の魔法攻撃力がさがった！");
                await ui.showLog(target.name + "の魔法攻撃力がさがった！");
                break;
            case 3:
                int mdfnDebuff = (int)(st.Mdfn * factor);
                int beforeMdfn = st.Mdfn;
                st.Mdfn -= mdfnDebuff;
                debuffs[index] = beforeMdfn - st.Mdfn;
                Debug.Log(target.name + "の魔法防御力がさがった！");
                await ui.showLog(target.name + "の魔法防御力がさがった！");
                break;
        }
    }

    /// <summary>
    /// Adds back the drop stored for index; it does not touch debuffs, so calling it twice for one
    /// index would restore twice.
    /// </summary>
    void resetSt(Actor target, int index)
    {
        BattleStatus st = target.battleStatus;

        switch (index)
        {
            case 0:
                st.Atk += debuffs[index];
                break;
            case 1:
                st.Dfn += debuffs[index];
                break;
            case 2:
                st.Matk += debuffs[index];
                break;
            case 3:
                st.Mdfn += debuffs[index];
                break;
        }

        Debug.Log(target.name + "の破壊工作解除");
    }

    public override async UniTask endTask(StateArgs args)
    {
        if (n == 0)
        {
            await args.ui.showLog("ランダムなステータスがダウン！");
            // A new Random is created for each state instance on its first call.
            System.Random random = new System.Random();
            index1 = random.Next(4);
            // The offset 1 + Next(3) is 1 to 3, never 0, so index2 always differs from index1;
            // e.g. index1 3 with Next giving 1 yields (3 + 2) % 4 = 1, Dfn.
            index2 = (index1 + 1 + random.Next(3)) % 4;
            await buff(args.target, args.ui, index1);
            await buff(args.target, args.ui, index2);
        }
        // Only the first call picks and applies; later calls just count.
        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("破壊工作解除！");
        // Restores both picked stats; before any endTask both indices are 0 with a stored drop of
        // 0, so nothing changes.
        resetSt(args.target, index1);
        resetSt(args.target, index2);
        args.target.battleStatus.RemState(args.state);
    }
}
