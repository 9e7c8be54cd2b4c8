/*
 * Enemy-targeted, yet the damage call is made on the user itself with zero arguments.
 * LastOfferingState is added to the user only after that self-hit resolves.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class LastOffering : AttackScript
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

		await args.ui.showLog("HPを神に捧げて力をアップ！");
		await args.task.user.singleDamage(args.task, args.ui,
						0, 0, 0, 0, ElementType.Nomal);
		StateData sd = StateList.getData("LastOfferingState");
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);
	}
}
