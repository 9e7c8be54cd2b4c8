using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Raises Atk by 50% on the first endTask call and subtracts it at endTurn, removing the state.
/// </summary>
class LastOfferingState : StateScript
{
    int n = 0;
    int buff = 0;
    public override async UniTask endTask(StateArgs args)
    {
        BattleStatus st = args.target.battleStatus;
        // Shown on every endTask call; only the first changes Atk.
        await args.ui.showLog("攻撃力50%アップ！");

        if (n == 0)
        {
            // Atk 45 gives 22.5, truncated to 22, so Atk becomes 67.
            buff = (int)(st.Atk * 0.5f);
            int beforeAtk = st.Atk;
            st.Atk += buff;
            // The change read back from Atk is what endTurn takes away.
            buff = st.Atk - beforeAtk;
        }

        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("攻撃力50%アップ解除！");
        BattleStatus st = args.target.battleStatus;
        st.Atk -= buff;
        st.RemState(args.state);
    }

}
