/*
 * Enemy-targeted attack that shows a log line and deals single-target damage with zero numeric
 * arguments and the Nomal element.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Syungeki : AttackScript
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

		await args.ui.showLog("神速の一撃が迸る！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui,
					0, 0, 0, 0, ElementType.Nomal);
	}
}
