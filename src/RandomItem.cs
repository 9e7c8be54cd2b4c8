/*
 * Enemy-targeted skill that picks a uniformly random entry from the user's item list and runs that
 * item's exec with the same arguments, so the item sees this task's user and target.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Assertions;

class RandomItem : AttackScript
{
	/// <summary>
	/// 敵指定
	/// </summary>
	public override TargetType targetType {
		
		get {
			//敵指定
			return TargetType.Enemy;
		}
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("てってれー");
		if (args.task.user.items.getList().Count == 0) return;
		System.Random rnd = new System.Random();
		int n = rnd.Next(args.task.user.items.getList().Count);
		await args.ui.showLog(args.task.user.items.getList()[n].name + "!");
		await args.task.user.items.getList()[n].exec(args);
	}
}
