/*
 * Waits half a second before executing, then shows the damage display for 40 and subtracts 40 from
 * the target's HP directly, without going through singleDamage.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class ModeShrug : AttackScript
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
		Debug.Log("固定ダメージをくらぇぇぇ！");
		await args.ui.showLog("安定した一撃が迸る！");
		Actor target = args.task.target;
		await args.ui.damage((target, 40));
		target.battleStatus.Hp -= 40;
	}
}
