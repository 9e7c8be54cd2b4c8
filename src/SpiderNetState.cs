using Cysharp.Threading.Tasks;
using UnityEngine;

class SpiderNetState : StateScript
{
    string s = "";
    int n = 0;
    int buff1 = 0;

    public override async UniTask endTask(StateArgs args)
    {

        await UniTask.Yield();

        if (n == 0)
        {

            BattleStatus st = args.target.battleStatus;

            if (st.Atk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "a";
                buff1 = st.Atk;
                st.Atk += buff1;
                buff1 = st.Atk - buff1;
                Debug.Log(string.Format("Atk上昇: {0}", st.Atk));
            }
            else if (st.Dfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "d";
                buff1 = st.Dfn;
                st.Dfn += buff1;
                buff1 = st.Dfn - buff1;
                Debug.Log(string.Format("Dfn上昇: {0}", st.Dfn));
            }
            else if (st.Matk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "ma";
                buff1 = st.Matk;
                st.Matk += buff1;
                buff1 = st.Matk - buff1;
                Debug.Log(string.Format("Matk上昇: {0}", st.Matk));
            }
            else if (st.Mdfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "md";
                buff1 = st.Mdfn;
                st.Mdfn += buff1;
                buff1 = st.Mdfn - buff1;
                Debug.Log(string.Format("Mdfn上昇: {0}", st.Mdfn));
            }
        }

        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("蜘蛛の糸が解除！");
        BattleStatus st = args.target.battleStatus;

        if (s == "a")
        {
            st.Atk -= buff1;
        }
        if (s == "d")
        {
            st.Dfn -= buff1;
        }
        if (s == "ma")
        {
            st.Matk -= buff1;
        }
        if (s == "md")
        {
            st.Mdfn -= buff1;
        }

        await UniTask.Yield();
        st.RemState(args.state);

    }
}
