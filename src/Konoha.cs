/*
 * Counter stance: exec only waits and shows a log line. OnSousai reflects damage onto opposing
 * tasks scheduled at the same time as this one.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Konoha : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await UniTask.Delay(TimeSpan.FromSeconds(0.5f));
		Debug.Log("遠慮はいらんぞ？！攻撃してくれよ！");
		await args.ui.showLog("カウンターの構えだ！");
	}

	/// <summary>
	/// 相殺時
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask OnSousai(ActionArgs args){

		Debug.Log("遠慮はいらんぞ！");
		await args.ui.showLog("遠慮はいらんぞ！");
		foreach(Task task in args.timeline.tasks){
			if(task.time == args.task.time && !task.userTeam.Equals(args.task.userTeam)){
				// && binds tighter than ||, so an opposing Self-targeted task matches whatever its
				// target is. Each match damages its own user by this action's factor, passing the
				// opposing task.
				if(task.action.targetType == TargetType.Enemy && task.target == args.task.user || task.action.targetType == TargetType.Self){
					Debug.Log(task.user.name + " の " + task.action.name + " が跳ね返された！");
					await args.ui.showLog(task.user.name + " の " + task.action.name + " が跳ね返された！");
					await task.user.singleDamage(task, args.ui, 0, 0, 0, args.task.action.factor, ElementType.Nomal);
				}
			}
		}
		await UniTask.Delay(TimeSpan.FromSeconds(0.5f));
	}
}
