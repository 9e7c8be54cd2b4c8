/*
 * Waits half a second before executing, then deals single-target damage. It is the only skill here
 * that passes 1 as the second numeric argument; the others pass zero there.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Yuisen : AttackScript
{
	/// <summary>
	/// 実行前処理
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask beforeExec(ActionArgs args){

		await UniTask.Delay(TimeSpan.FromSeconds(0.5f));
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Actor target = args.task.target;
		Debug.Log("敵の守りを貫通する！");
		await args.ui.showLog("敵の防御を無視して攻撃する！");
		//単体ダメージ処理
		await target.singleDamage(args.task, args.ui, 0, 1, 0, 0, ElementType.Nomal);
	}
}
