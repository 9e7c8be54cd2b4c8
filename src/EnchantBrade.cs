/*
 * Single-target attack scaled by the user's state count: factor times (1 + states), so factor 10
 * with two states gives 30.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnchantBrade : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("状態異常を力に技を放つ！");

		int eft = 1 + args.task.user.battleStatus.states.Count;
		int atk = args.task.action.factor * eft;

		await args.task.target.singleDamage(args.task, args.ui,
				0, 0, 0, atk, ElementType.Nomal);
		
	}
}
