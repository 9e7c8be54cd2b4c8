/*
 * Lowers Atk by 20% on the first endTask call and gives the same amount back at endTurn, which
 * then removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class BetDebuffState : StateScript
{
    int n = 0;
    int buff = 0;

    public override async UniTask endTask(StateArgs args)
    {

        //前の行動で特定のセイが入った遅延処理
        await UniTask.Yield();
        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Atk 47 gives 9, leaving 38; endTurn adds 9 back to reach 47.
            buff = (int)(st.Atk * 0.2f);
            int beforeAtk = st.Atk;
            st.Atk -= buff;
            // Records the drop actually observed on Atk, so the restore matches it exactly.
            buff = beforeAtk - st.Atk;

            Debug.Log(string.Format("攻撃力20%ダウン Atk:{0}", st.Atk));
            await args.ui.showLog(string.Format("攻撃力20%ダウン Atk:{0}", st.Atk));
        }

        // Later calls only count, so the drop is never applied twice.
        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {
        //前行動の割り込みが切れるの遅延対応
        await UniTask.Yield();

        BattleStatus st = args.target.battleStatus;

        st.Atk += buff;

        Debug.Log(string.Format("BET攻撃力20%ダウン解除 Atk:{0}", st.Atk));
        await args.ui.showLog(string.Format("BET攻撃力20%ダウン解除 Atk:{0}", st.Atk));

        st.RemState(args.state);

    }

}
