/*
 * Enemy attack that shows a log line, then deals single-target damage with zero numeric arguments
 * and the Crystal element.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnemyClystalAttack : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){
		Debug.Log("敵の結晶攻撃をくらぇぇぇ！");
		await args.ui.showLog("敵の結晶攻撃！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui,
			0, 0, 0, 0, ElementType.Crystal);
	}
}
