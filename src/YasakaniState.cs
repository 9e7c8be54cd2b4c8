/*
 * The first endTask raises the target's Dfn by 20% and records the real gain. The second takes
 * that gain back and removes the state; later calls only count.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

internal class YasakaniState : StateScript
{
    int n = 0;
    int buff;

    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.CompletedTask;
        var st = args.target.battleStatus;

        if (n == 0)
        {
            // Dfn 37 gives (int)7.4 = 7, raising it to 44.
            buff = (int)(st.Dfn * 0.2f);
            var beforeDfn = st.Dfn;
            st.Dfn += buff;
            buff = st.Dfn - beforeDfn;

            Debug.Log($"防御力20%UP : Dfn{st.Dfn}");
            await args.ui.showLog($"防御力20%UP : Dfn{st.Dfn}");
        }
        if (n == 1)
        {
            st.Dfn -= buff;
            st.RemState(args.state);

            Debug.Log($"ヤサカニの守護解除 : Dfn{st.Dfn}");
            await args.ui.showLog($"ヤサカニの守護解除 : Dfn{st.Dfn}");
        }
        n++;
    }
}
