/*
 * Single-target attack scaled by t, which is the time minus the action cost of the target's last
 * task before this one in the timeline.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class GattsGiri : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log("我が力がおそろしぃか？");
		await args.ui.showLog("敵のSPを力に技を放つ");

		//ガッツの前の青タスクを所得
		bool notFound = true;
		int t = 0;
		foreach(Task task in args.timeline.tasks){
			if(args.task == task){
				notFound = false;
			}else if(notFound && args.task.target == task.user){
				t = task.time - task.action.cost;
			}
		}

		// This evaluates as factor * t + 1, so time 10, cost 4 and factor 3 give 19; with no
		// earlier task by the target, t stays 0.
		int factor = args.task.action.factor * t + 1;
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, factor, ElementType.Nomal);
	}
}
