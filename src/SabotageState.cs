using Cysharp.Threading.Tasks;
using UnityEngine;

class SabotageState : StateScript
{
    int n = 0;
    int[] debuffs = new int[4];
    int index1 = 0;
    int index2 = 0;

    async UniTask buff(Actor target, UI ui, int index)
    {
        float factor = 0.3f;

        BattleStatus st = target.battleStatus;

        switch (index)
        {
            case 0:
                int btn = (int)(st.Atk * factor);
                int bt = st.Atk;
                st.Atk -= btn;
                debuffs[index] = bt - st.Atk;
                Debug.Log(target.name + "の攻撃力がさがった！");
                await ui.showLog(target.name + "の攻撃力がさがった！");
                break;
            case 1:
                int dtn = (int)(st.Dfn * factor);
                int bt1 = st.Dfn;
                st.Dfn -= dtn;
                debuffs[index] = bt1 - st.Dfn;
                Debug.Log(target.name + "の防御力がさがった！");
                await ui.showLog(target.name + "の防御力がさがった！");
                break;
            case 2:
                int ntn = (int)(st.Matk * factor);
                int bt2 = st.Matk;
                st.Matk -= ntn;
                debuffs[index] = bt2 - st.Matk;
                Debug.Log(target.name + "の魔法攻撃力がさがった！");
                await ui.showLog(target.name + "の魔法攻撃力がさがった！");
                break;
            case 3:
                int atn = (int)(st.Mdfn * factor);
                int bt3 = st.Mdfn;
                st.Mdfn -= atn;
                debuffs[index] = bt3 - st.Mdfn;
                Debug.Log(target.name + "の魔法防御力がさがった！");
                await ui.showLog(target.name + "の魔法防御力がさがった！");
                break;
        }
    }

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
            System.Random random = new System.Random();
            index1 = random.Next(4);
            index2 = (index1 + 1 + random.Next(3)) % 4;
            await buff(args.target, args.ui, index1);
            await buff(args.target, args.ui, index2);
        }
        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("破壊工作解除！");
        resetSt(args.target, index1);
        resetSt(args.target, index2);
        args.target.battleStatus.RemState(args.state);
    }
}
