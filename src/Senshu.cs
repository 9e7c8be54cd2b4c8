/*
 * Adds SenshuState, carrying this task, to the target only when the target has none yet, so it
 * never stacks. The damage hit and the one-second pause happen either way.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Senshu : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("一日千秋の思いが迸る！");
		
		//ターン経過不可状態異常
		BattleStatus bs = args.task.target.battleStatus;

		if (!bs.states.Exists(x=> x.name == "SenshuState")){
			StateData sd = StateList.getData("SenshuState");
        	var s = new State(args.task.user, sd, args.task);
       		bs.AddState(s);
		}else{
			Debug.Log("重ね掛け不可");
		}

		Debug.Log("一日千秋！");
		
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
