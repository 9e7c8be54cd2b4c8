/*
 * On its first endTask call, halves the target's Atk and Dfn and records how much each fell. Later
 * calls only count. endTurn adds those amounts back and removes the state.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

internal class SutemiState : StateScript
{
    int n = 0;
    int adebuff;
    int ddebuff;

    public override async UniTask endTask(StateArgs args)
    {   
        await UniTask.CompletedTask;
        if (n == 0)
        {
            var st = args.target.battleStatus;

            // Atk 25 gives (int)12.5 = 12, leaving 13.
            adebuff = (int)(st.Atk * 0.5f);
            ddebuff = (int)(st.Dfn * 0.5f);
            var beforeAtk = st.Atk;
            var beforeDfn = st.Dfn;
            st.Atk -= adebuff;
            st.Dfn -= ddebuff;
            // Taken from the before and after values, so endTurn restores exactly what the setters
            // removed. Before any endTask, both are 0.
            adebuff = beforeAtk - st.Atk;
            ddebuff = beforeDfn - st.Dfn;

            await args.ui.showLog($"{args.state.name}にデバフ！Atk:{st.Atk} Dfn:{st.Dfn}");
            Debug.Log($"{args.state.name}にデバフ！Atk:{st.Atk} Dfn:{st.Dfn}");
            
        }
        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await UniTask.CompletedTask;
        var st = args.target.battleStatus;

        st.Atk += adebuff;
        st.Dfn += ddebuff;

        await args.ui.showLog($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        Debug.Log($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        st.RemState(args.state);
    }
}
