/*
 * Enemy magic that swaps two random target-team tasks in beforeExec, then in exec derives a
 * time-gap value from the timeline and deals single-target damage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Necessita : MagicScript
{
    public override TargetType targetType
    {
        get { return TargetType.Enemy; }
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        Debug.Log("ネチェシタの効果によりタイムラインが書き換えられた！");
        await args.ui.showLog("ネチェシタの効果によりタイムラインが書き換えられた！");
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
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
            if (list.Count < 2)
            {
                Debug.Log("敵の行動入れ替えに失敗");
                return;
            }
            // Picks two distinct entries: with exactly two, the second is the other one; with
            // more, the offset 1 + Next(n-2) keeps it away from index_1.
            int index_1 = random.Next(list.Count);
            int index_2;
            if (list.Count == 2)
            {
                index_2 = (index_1 + 1) % 2;
            }
            else
            {
                index_2 = (index_1 + 1 + random.Next(list.Count - 2)) % list.Count;
            }
            Task task1 = args.timeline.tasks[list[index_1]];
            Task task2 = args.timeline.tasks[list[index_2]];
            int task1Time = task1.time;
            int task2Time = task2.time;
            // The tasks trade slots, but each slot keeps its original time.
            args.timeline.tasks[list[index_1]] = task2;
            args.timeline.tasks[list[index_1]].time = task1Time;
            args.timeline.tasks[list[index_2]] = task1;
            args.timeline.tasks[list[index_2]].time = task2Time;
        }
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("必然の一撃が迸る！");
        
        //自チームの前のターンまでのラージ合計
        bool is_after_me = false;
        Task before_my_team_task = null;
        Task before_our_task = null;
        int my_team_net = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task == task)
            {
                is_after_me = true;
            }
            // Both conditions test args.task.user, so when the caster is on the target team, each
            // variable ends as the timeline's final task from the own task on; otherwise both stay
            // null.
            if (is_after_me && args.task.targetTeam.isMember(args.task.user))
            {
                before_my_team_task = task;
            }

            if (is_after_me && args.task.targetTeam.isMember(args.task.user))
            {
                before_our_task = task;
            }
        }
        // With no task found the team net is 0; otherwise it is the difference of the two tasks'
        // times, or time minus Sp if only the first is set.
        if (before_my_team_task == null)
        {
            my_team_net = 0;
        }
        else if (before_our_task == null)
        {
            my_team_net = before_my_team_task.time - before_my_team_task.user.battleStatus.Sp;
        }
        else
        {
            my_team_net = before_my_team_task.time - before_our_task.time;
        }
        
        //自分の残りの時間差
        is_after_me = false;
        Task my_next_task = null;
        int my_amari_time_net = 0;
        foreach (var task in args.timeline.tasks)
        {
            // This check runs before the own task sets is_after_me, so the own task itself is
            // never taken; the loop keeps the caster's last later task.
            if (is_after_me && task.user == args.task.user)
            {
                my_next_task = task;
            }
            if (args.task == task)
            {
                is_after_me = true;
            }
        }
        // Example: own time 40 and Sp 10 with no later own task gives 30; a later own task at 25
        // gives 15.
        if (my_next_task == null)
        {
            my_amari_time_net = args.task.time - args.task.user.battleStatus.Sp;
        }
        else
        {
            my_amari_time_net = args.task.time - my_next_task.time;
        }

        // Negative differences are clamped to 0, e.g. 15 - 20 becomes 0.
        int damage = my_amari_time_net - my_team_net;
        if (damage < 0)
        {
            damage = 0;
        }

        await args.task.target.singleDamage(args.task, args.ui);
    }
}
