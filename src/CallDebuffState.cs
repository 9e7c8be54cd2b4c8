/*
 * Lowers Matk by 20% on the first endTask call and returns the same amount at endTurn before
 * removing the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class CallDebuffState : StateScript
{
    int n = 0;
    int debuff = 0;

    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Matk 33 gives 6, leaving 27; endTurn adds the stored 6 back.
            debuff = (int)(st.Matk * 0.2f);
            int beforeMatk = st.Matk;
            st.Matk -= debuff;
            // Stores the drop actually seen on Matk rather than the computed value.
            debuff = beforeMatk - st.Matk;

            Debug.Log(string.Format("魔攻20%ダウン Matk:{0}", st.Matk));
            await args.ui.showLog(string.Format("魔攻20%ダウン Matk:{0}", st.Matk));
        }

        // Later calls only count, so the reduction happens once.
        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {

        await UniTask.Yield();
        BattleStatus st = args.target.battleStatus;

        st.Matk += debuff;

        Debug.Log(string.Format("CAll魔攻20%ダウン解除 Matk:{0}", st.Matk));
        await args.ui.showLog(string.Format("CAll魔攻20%ダウン解除 Matk:{0}", st.Matk));

        st.RemState(args.state);

    }
}
