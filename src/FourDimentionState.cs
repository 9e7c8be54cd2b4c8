using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// On the third endTask call (n == 2), damages the holder once through the state's task, then deals
/// 50 more for each magic task within a two-task window of the timeline starting at the state's own
/// task.
/// </summary>
class FourDimentionState : StateScript
{
    int n = 0;
    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
        BattleStatus st = args.target.battleStatus;

        if (n == 2)
        {
            Debug.Log("よじげんぽけっとぅ！");
            await args.ui.showLog("フォーディメンションの遅延効果発動！");

            //1回断罪にダメージ与える
            Actor target = args.target;
            await target.singleDamage(args.state.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);

            //後続する魔法行動にダメージ
            int subFactor = 50;
            bool after = false;
            int count = 0;
            // Walks the timeline in order; the window opens at the state's task, and the loop
            // stops once two tasks have been counted.
            foreach (Task task in args.timeline.tasks)
            {
                if (args.state.task == task)
                {
                    after = true;
                }
                if (after)
                {
                    // The state's own task counts as one of the two, so at most one following task
                    // is checked.
                    count++;
                }

                if (after && task.action.type == ActionType.Magic)
                {
                    await args.ui.damage((target, subFactor));//ダメージ与える
                    // Hp is reduced directly here, not through singleDamage. For example, with
                    // tasks [A, S (magic), B (magic), C], S and B each cost 50, C is never
                    // reached, and the total is 100.
                    target.battleStatus.Hp -= subFactor;
                }

                if (count == 2)
                {
                    break;
                }
            }

            // If the state's task is missing from the timeline, after stays false and only the
            // first hit lands.
            st.RemState(args.state);
        }
        n++;
    }
}
