using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// On the first endTask call, doubles whichever of Atk, Dfn, Matk and Mdfn is lowest, and subtracts
/// the added amount at endTurn before removing the state.
/// </summary>
class SpiderNetState : StateScript
{
    /// <summary>
    /// Code for the boosted stat: "a", "d", "ma" or "md"; empty means nothing is boosted yet.
    /// </summary>
    string buffedStat = "";
    int n = 0;
    int buff = 0;

    public override async UniTask endTask(StateArgs args)
    {

        await UniTask.Yield();

        if (n == 0)
        {

            BattleStatus st = args.target.battleStatus;

            // Ties go to the first stat in the order Atk, Dfn, Matk, Mdfn. One branch always
            // matches, because the minimum equals one of the four.
            if (st.Atk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                buffedStat = "a";
                // buff first holds the old value; after the addition, the difference again equals
                // the amount added. For example, Atk 30 with Dfn 50, Matk 40 and Mdfn 60 makes Atk
                // 60 and buff 30.
                buff = st.Atk;
                st.Atk += buff;
                buff = st.Atk - buff;
                Debug.Log(string.Format("Atk上昇: {0}", st.Atk));
            }
            else if (st.Dfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                buffedStat = "d";
                buff = st.Dfn;
                st.Dfn += buff;
                buff = st.Dfn - buff;
                Debug.Log(string.Format("Dfn上昇: {0}", st.Dfn));
            }
            else if (st.Matk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                buffedStat = "ma";
                buff = st.Matk;
                st.Matk += buff;
                buff = st.Matk - buff;
                Debug.Log(string.Format("Matk上昇: {0}", st.Matk));
            }
            else if (st.Mdfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                buffedStat = "md";
                buff = st.Mdfn;
                st.Mdfn += buff;
                buff = st.Mdfn - buff;
                Debug.Log(string.Format("Mdfn上昇: {0}", st.Mdfn));
            }
        }

        n++;

    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.showLog("蜘蛛の糸が解除！");
        BattleStatus st = args.target.battleStatus;

        // At most one of these matches, since buffedStat holds a single code; if endTask never
        // ran, the code stays empty and no stat changes.
        if (buffedStat == "a")
        {
            st.Atk -= buff;
        }
        if (buffedStat == "d")
        {
            st.Dfn -= buff;
        }
        if (buffedStat == "ma")
        {
            st.Matk -= buff;
        }
        if (buffedStat == "md")
        {
            st.Mdfn -= buff;
        }

        await UniTask.Yield();
        // The state is removed after the stat is restored and a frame has passed.
        st.RemState(args.state);

    }
}
