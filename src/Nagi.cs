/*
 * Shows a log line, then calls multiDamage on the target team with zero numeric arguments and the
 * Nomal element.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Nagi : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("全てを薙ぎ払う一撃!");
		//全体ダメージ処理
		await args.task.targetTeam.multiDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
		Debug.Log("なぎはらい");
	}
}
