/*
 * Enemy-targeting magic that, before acting, swaps the timeline slots of two randomly chosen tasks
 * owned by the target team, then deals single-target damage in exec.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Dynamo : MagicScript
{
    public override TargetType targetType
    {
        get { return TargetType.Enemy; }
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        Debug.Log("ダイナモの効果によりタイムラインが書き換えられた！");
        await args.ui.showLog("ダイナモの効果によりタイムラインが書き換えられた！");
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        // Collects the timeline index of every task whose user belongs to the target team.
        int i = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task.targetTeam.isMember(task.user))
            {
                list.Add(i);
            }
            i++;
        }

        // 2要素の入れ替え
        {
            System.Random random = new System.Random();
            // With fewer than two such tasks there is no pair to swap, so the timeline is left as
            // it is.
            if (list.Count < 2)
            {
                Debug.Log("敵の行動入れ替えに失敗");
                return;
            }
            int index_1 = random.Next(list.Count);
            // The offset 1 + Next(n-2) keeps index_2 different from index_1; e.g. n=4, index_1=3,
            // Next=1 gives (3+1+1)%4=1. With n=2, Next(0) returns 0, so the other entry is taken.
            int index_2 = (index_1 + 1 + random.Next(list.Count - 2)) % list.Count;
            Task task1 = args.timeline.tasks[list[index_1]];
            Task task2 = args.timeline.tasks[list[index_2]];
            int task1Time = task1.time;
            int task2Time = task2.time;
            // The two tasks trade slots, but each slot keeps its original time, so times stay in
            // slot order.
            args.timeline.tasks[list[index_1]] = task2;
            args.timeline.tasks[list[index_1]].time = task1Time;
            args.timeline.tasks[list[index_2]] = task1;
            args.timeline.tasks[list[index_2]].time = task2Time;
        }

    }
    
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("敵の時間を動かし力に変える！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
