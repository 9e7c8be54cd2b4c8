/*
 * Gives its holder a one-off 50% defence boost on the first endTask call and records Hp at that
 * moment; on any later call, Hp below that record takes the boost back and removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class AigisState : StateScript
{
    int n = 0;
    int buff = 0;
    int beforeHp = 0;
    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
        BattleStatus st = args.target.battleStatus;

        if (n == 0)
        {
            buff = (int)(st.Dfn * 0.5f);
            int beforeDfn = st.Dfn;
            st.Dfn += buff;
            // Stores the change read back from Dfn, so the later subtraction undoes exactly what
            // the property took; e.g. Dfn 25 adds 12, giving 37.
            buff = st.Dfn - beforeDfn;
            beforeHp = st.Hp;

            Debug.Log(string.Format("防御力50%アップ！ Dfn:{0}", st.Dfn));
            await args.ui.showLog(string.Format("防御力50%アップ！ Dfn:{0}", st.Dfn));
        }

        // The n > 0 guard keeps the first call from testing Hp it has only just recorded.
        if (n > 0 && beforeHp > st.Hp)
        {
            st.Dfn -= buff;
            Debug.Log(string.Format("ダメージを受け防御力アップが解除された！ Dfn:{0}", st.Dfn));
            await args.ui.showLog(string.Format("ダメージを受け防御力アップが解除された！ Dfn:{0}", st.Dfn));
            st.RemState(args.state);
        }

        n++;
    }
}
