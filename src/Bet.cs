/*
 * Self-targeted gamble: the parity of this task's index in the timeline decides whether the user
 * gets BetBuffState or BetDebuffState.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Bet : MagicScript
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

		Debug.Log("うんめぇぇ");
		await args.ui.showLog("運命に身を委ねてＢＥＴする！");
		int i = 0;
		foreach(Task task in args.timeline.tasks){
			if(args.task == task){
				break;
			}
			i++;
		}
		StateData stateData = null;
		// An even index buffs and an odd one debuffs, so index 0 buffs and index 3 debuffs; if the
		// task is absent, i ends at the task count.
		if(i%2 == 0){
			stateData = StateList.getData("BetBuffState");
		}else{
			stateData = StateList.getData("BetDebuffState");
		}
		State s = new State(args.task.user, stateData);
		args.task.user.battleStatus.AddState(s);
		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
