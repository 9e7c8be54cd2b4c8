/*
 * Parity gamble like Bet but reversed: an odd timeline index for this task gives the user
 * CallBuffState, an even one CallDebuffState.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Call : MagicScript
{
	/// <summary>
	/// ターゲットタイプ自分
	/// </summary>
	public override TargetType targetType {
		get {
			//自分指定
			return TargetType.Self;
		}
	
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("運命に身を委ねてＣＡＬＬする！");
		int i = 0;
		foreach(Task task in args.timeline.tasks){
			if(args.task == task){
				break;
			}
			i++;
		}
		StateData stateData = null;
		// So index 1 buffs and index 0 debuffs; if the task is not found, i ends at the task
		// count.
		if(i%2 == 1){
			stateData = StateList.getData("CallBuffState");
		}else{
			stateData = StateList.getData("CallDebuffState");
		}
		State s = new State(args.task.user, stateData);
		args.task.user.battleStatus.AddState(s);
		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
