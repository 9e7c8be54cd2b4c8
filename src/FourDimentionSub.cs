/*
 * Deals single-target damage, then 50 more for each Magic-type action found among its own task and
 * the task right after it in the timeline.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class FourDimentionSub : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("よじげんぽけっとぅ！");
        var target = args.task.target;
        await target.singleDamage(args.task, args.ui);
        int subFactor = 50;
        bool after = false;
        int count = 0;
        foreach (var timelineTask in args.timeline.tasks)
        {
            if (args.task == timelineTask)
            {
                after = true;
            }

            if (after)
            {
                count++;
            }

            if (after && timelineTask.action.type == ActionType.Magic )
            {
                await args.ui.damage((target, subFactor));
                target.battleStatus.Hp -= subFactor;
            }


            // count includes the own task, so at most two tasks are checked; e.g. if both are
            // Magic, the target loses 100 extra HP.
            if (count == 2)
            {
                break;
            }
        }

    }
}
