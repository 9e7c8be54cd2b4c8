/*
 * Enemy-targeted five-hit attack: after a half-second pre-delay it runs single-target damage five
 * times, awaiting each so the hits resolve one after another.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Zangodou : AttackScript
{
	AttackData sub;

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

		await args.ui.showLog("目にもとまらぬ5連撃！");
		// All five hits pass the same task, target and arguments.
		for(int i = 0; i < 5; i++){
			await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
		}
	}
}
