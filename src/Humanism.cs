/*
 * Magic that swaps two random target-team tasks in beforeExec, then in exec deals damage only if
 * the caster's remaining time covers the combined remaining time of the enemies.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Humanism : MagicScript
{
    public override async UniTask beforeExec(ActionArgs args)
    {
        Debug.Log("ヒューマニズムの効果によりタイムラインが書き換えられた！");
        await args.ui.showLog("ヒューマニズムの効果によりタイムラインが書き換えられた！");
        List<int> list = new List<int>();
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
            // Picks two distinct positions among the target team's tasks; with exactly two, they
            // are simply that pair.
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

    /// <summary>
    /// Reports whether any task in the list already belongs to this user, so each enemy is counted
    /// once.
    /// </summary>
    bool isInTasks(List<Task> tasks, Actor user)
    {
        foreach (Task task in tasks)
        {
            if (task.user == user)
            {
                return true;
            }
        }
        return false;
    }
    
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("人間性を胸に魔法を放つ！");

        bool is_after_me = false;
        List<Task> tasks = new List<Task>(); 
        int sum_time = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task == task)
            {
                is_after_me = true;
            }
            // From the caster's own task onward, keeps the first task of each distinct target-team
            // member.
            if (is_after_me && args.task.targetTeam.isMember(task.user) && !isInTasks(tasks,task.user))
            {
                tasks.Add(task);
            }
        }
        foreach(Task task in tasks){
            // Each kept task adds its time minus its user's Sp; e.g. time 30 with Sp 10 adds 20.
            sum_time += task.time - task.user.battleStatus.Sp;
        }
        //自分の次に自分以外のタスクが無いいか、残りの敵の時間の合計がサポートの時間より>で有れば巻き戻りを実行
        
        //自分の残りの巻き戻り時間
        is_after_me = false;
        Task my_next_task = null;
        int my_amari_time = 0;
        foreach (var task in args.timeline.tasks)
        {
            if (args.task == task)
            {
                is_after_me = true;
            }
            // The loop overwrites, so my_next_task ends as the caster's last task after this one.
            if(is_after_me && task != args.task && task.user == args.task.user){
                my_next_task = task;
            }
        }
        // With no later own task, the gap is own time minus own Sp; otherwise it is the time
        // difference to that later task.
        if(my_next_task == null){
            my_amari_time = args.task.time - args.task.user.battleStatus.Sp;
        }else{
            my_amari_time = args.task.time - my_next_task.time;
        }
        
        // Example: a gap of 15 against a sum of 20 returns without damage; a gap of 20 or more
        // goes on to attack.
        if(my_amari_time < sum_time){
            return;
        }

        await args.task.target.singleDamage(args.task, args.ui);
    }
}
