/*
 * All-enemies magic that first moves its own task one slot earlier in the timeline, then damages
 * the whole target team.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Gungnir : MagicScript
{
    public override TargetType targetType
    {
        get { return TargetType.AllEnemies; }
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        int i = 0;
        // Walks a copied array, so index writes into the live list below do not disturb the
        // enumeration.
        foreach (var task in args.timeline.tasks.ToArray())
        {
            // When the task is already first (i == 0), nothing moves, but the log is still shown.
            if (args.task == task && i > 0)
            {
                int time = args.timeline.tasks[i - 1].time;
                args.timeline.tasks[i] = args.timeline.tasks[i - 1];
                // Slots swap but times stay with their slots: [A@10, self@20] becomes [self@10,
                // A@20].
                args.timeline.tasks[i].time = args.task.time;
                args.timeline.tasks[i - 1] = args.task;
                args.timeline.tasks[i - 1].time = time;
                break;
            }
            i++;
        }

        await UniTask.DelayFrame(1); //デバッグ用は何も処理しないのでディレイ
        Debug.Log("先手必勝！グングニルの効果によりタイムラインが書き換えられた！");
        await args.ui.showLog("先手必勝！グングニルの効果によりタイムラインが書き換えられた！");
    }
    
    
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.showLog("神の裁きが今ここに！");
        await args.task.targetTeam.multiDamage(args.task, args.ui);
    }
}
