/*
 * Self-targeted barrier that first moves its own task one slot earlier in the timeline, then in
 * exec adds AigisState to the user.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Aigis : MagicScript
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
	/// 実行前処理
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask beforeExec(ActionArgs args){

		//自分が何番目にいるか
		int index = 0;
		// Looping over a ToArray copy lets the list be rewritten inside the loop without breaking
		// the enumeration.
		foreach(Task task in args.timeline.tasks.ToArray()){

			// A swap needs a predecessor, so a task already at index 0 stays put; the loop breaks
			// after one swap, so the task moves by only one slot.
			if(args.task == task && index > 0){
				//一個前の時間
				int time = args.timeline.tasks[index-1].time;
				//一個前の値を渡す
				args.timeline.tasks[index] = args.timeline.tasks[index-1];
				//index時間を渡す
				args.timeline.tasks[index].time = args.task.time;

				//一個前に自分を置く
				args.timeline.tasks[index-1] = args.task;
				//一個前に自分の時間を置く
				args.timeline.tasks[index-1].time = time;
				break;
			}
			index++;

		}

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
		Debug.Log("先手必勝！アイギスの効果によりタイムラインが書き換えられた！");
		await args.ui.showLog("先手必勝！アイギスの効果によりタイムラインが書き換えられた！");
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){
		
		await args.ui.showLog("バリア展開する！");

		//状態異常データ
		StateData sd = StateList.getData("AigisState");

		//状態異常生成
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
