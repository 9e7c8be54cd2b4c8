using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Lowers Atk, Matk, Dfn and Mdfn by 20% each on the first endTask call and restores them at
/// endTurn, then removes the state.
/// </summary>
class JackpotDebuffState : StateScript
{
    int n = 0;
    int atkBuff = 0;
    int matkBuff = 0;
    int dfnBuff = 0;
    int mdfnBuff = 0;

    public override async UniTask endTask(StateArgs args)
    {

        // Shown on every endTask call, although the stats are lowered only on the first.
        await args.ui.showLog("全ステータス20%ダウン！");
        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Truncated per stat: Mdfn 42 gives 8, leaving 34.
            atkBuff = (int)(st.Atk * 0.2f);
            matkBuff = (int)(st.Matk * 0.2f);
            dfnBuff = (int)(st.Dfn * 0.2f);
            mdfnBuff = (int)(st.Mdfn * 0.2f);
            int beforeAtk = st.Atk;
            int beforeMatk = st.Matk;
            int beforeDfn = st.Dfn;
            int beforeMdfn = st.Mdfn;
            st.Atk -= atkBuff;
            st.Matk -= matkBuff;
            st.Dfn -= dfnBuff;
            st.Mdfn -= mdfnBuff;
            // Stores the drops actually observed, which endTurn adds back.
            atkBuff = beforeAtk - st.Atk;
            matkBuff = beforeMatk - st.Matk;
            dfnBuff = beforeDfn - st.Dfn;
            mdfnBuff = beforeMdfn - st.Mdfn;
        }

        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {

        await args.ui.showLog("全ステータス20%ダウン解除！");
        BattleStatus st = args.target.battleStatus;

        // Restores all four from the stored drops before removing the state.
        st.Atk += atkBuff;
        st.Matk += matkBuff;
        st.Dfn += dfnBuff;
        st.Mdfn += mdfnBuff;
        st.RemState(args.state);
    }
}
