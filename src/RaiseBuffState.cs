using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Raises Dfn and Mdfn by 20% on the first endTask call and reverses both at endTurn, removing the
/// state.
/// </summary>
class RaiseBuffState : StateScript
{
    int n = 0;
    int buff = 0;    int mbuff = 0;

    public override async UniTask endTask(StateArgs args)
    {
        // Logged on every endTask call, not only the first.
        await args.ui.showLog("全防御20%アップ");

        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Dfn 33 gives 6 and Mdfn 20 gives 4, both truncated.
            buff = (int)(st.Dfn * 0.2f);
            mbuff = (int)(st.Mdfn * 0.2f);
            int beforeDfn = st.Dfn;
            int beforeMdfn = st.Mdfn;

            st.Dfn += buff;
            st.Mdfn += mbuff;
            // Stores the changes read back from each stat for the exact reversal.
            buff = st.Dfn - beforeDfn;
            mbuff = st.Mdfn - beforeMdfn;
        }

        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("全防御20%アップ解除");

        BattleStatus st = args.target.battleStatus;
        st.Dfn -= buff;
        st.Mdfn -= mbuff;
        st.RemState(args.state);

    }

}
