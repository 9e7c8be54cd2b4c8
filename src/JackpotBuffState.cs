using Cysharp.Threading.Tasks;
using UnityEngine;

class JackpotBuffState : StateScript
{
    int n = 0;
    int atkBuff = 0;
    int matkBuff = 0;
    int dfnBuff = 0;
    int mdfnBuff = 0;

    public override async UniTask endTask(StateArgs args)
    {

        if (n == 0)
        {
            await args.ui.showLog("全ステータス20%アップ！");
            BattleStatus st = args.target.battleStatus;

            if (n == 0)
            {
                atkBuff = (int)(st.Atk * 0.2f);
                matkBuff = (int)(st.Matk * 0.2f);
                dfnBuff = (int)(st.Dfn * 0.2f);
                mdfnBuff = (int)(st.Mdfn * 0.2f);
                int bt;
                int bt1;
                int bt2;
                int bt3;

                bt = st.Atk;
                bt1 = st.Matk;
                bt2 = st.Dfn;
                bt3 = st.Mdfn;
                st.Atk += atkBuff;
                st.Matk += matkBuff;
                st.Dfn += dfnBuff;
                st.Mdfn += mdfnBuff;
                atkBuff = st.Atk - bt;
                matkBuff = st.Matk - bt1;
                dfnBuff = st.Dfn - bt2;
                mdfnBuff = st.Mdfn - bt3;
            }
        }

        n++;

        await UniTask.Yield();
    }

    public override async UniTask endTurn(StateArgs args)
    {

        await args.ui.showLog("全ステータス20%アップ解除！");
        BattleStatus st = args.target.battleStatus;

        st.Atk -= atkBuff;
        st.Matk -= matkBuff;
        st.Dfn -= dfnBuff;
        st.Mdfn -= mdfnBuff;
        st.RemState(args.state);

    }
}
