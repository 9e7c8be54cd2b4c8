/*
 * Raises Atk by 20% on the first endTask call and takes the same amount back at endTurn, which
 * also removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class BetBuffState : StateScript
{
    int n = 0;
    int buff = 0;

    public override async UniTask endTask(StateArgs args)
    {
        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Cast truncates: Atk 47 gives 9.4, so 9.
            buff = (int)(st.Atk * 0.2f);
            int beforeAtk = st.Atk;
            st.Atk += buff;
            // The difference read back from Atk, not the computed 9, is what endTurn subtracts.
            buff = st.Atk - beforeAtk;

            Debug.Log(string.Format("攻撃力20%アップ Atk:{0}", st.Atk));
            await args.ui.showLog(string.Format("{0} の 攻撃力が20%アップ Atk:{1}", args.target.name, st.Atk));
        }

        // Later endTask calls only bump n, so the buff is applied once per state instance.
        n++;

        await UniTask.Yield();
    }

    public override async UniTask endTurn(StateArgs args)
    {
        BattleStatus st = args.target.battleStatus;
        st.Atk -= buff;

        //前セイが切れるのを遅延対応
        await UniTask.Yield();
        Debug.Log(string.Format("BET攻撃力アップ解除 Atk:{0}", st.Atk));
        await args.ui.showLog(string.Format("{0} の 攻撃力アップ解除 Atk:{1}", args.target.name, st.Atk));

        st.RemState(args.state);

    }

}
