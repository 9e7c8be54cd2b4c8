/*
 * Raises Matk by 20% on the first endTask call and takes it back at endTurn, removing the state
 * afterwards.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class CallBuffState : StateScript
{
    int n = 0;
    int buff = 0;

    public override async UniTask endTask(StateArgs args)
    {

        await UniTask.Yield();

        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            // Truncated: Matk 33 gives 6.6, so 6, and Matk becomes 39.
            buff = (int)(st.Matk * 0.2f);
            int beforeMatk = st.Matk;
            st.Matk += buff;
            // Keeps the change read back from Matk, which is what endTurn subtracts.
            buff = st.Matk - beforeMatk;

            Debug.Log(string.Format("魔攻20%アップ Matk:{0}", st.Matk));
            await args.ui.showLog(string.Format("魔攻20%アップ Matk:{0}", st.Matk));
        }

        // n guards the one-time application; endTask may run more than once per state.
        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {

        //非同期処理にしないと消える。ここがしんどかったんだよ・・・・
        await UniTask.Yield();

        BattleStatus st = args.target.battleStatus;

        st.Matk -= buff;

        Debug.Log(string.Format("CALl魔攻20%アップ解除 Matk:{0}", st.Matk));
        await args.ui.showLog(string.Format("CALl魔攻20%アップ解除 Matk:{0}", st.Matk));

        st.RemState(args.state);

    }

}
