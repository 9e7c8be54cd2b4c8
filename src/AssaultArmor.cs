/*
 * Enemy-targeted attack that adds the user's Atk, Dfn, Matk and Mdfn and passes the sum as the
 * first numeric argument of a single-target damage call, so stats 10, 8, 5 and 7 give 30.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class AssaultArmor : AttackScript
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

		Actor user = args.task.user;
		Actor target = args.task.target;

		//攻撃力計算
		int atk = user.battleStatus.Atk + user.battleStatus.Dfn + user.battleStatus.Matk + user.battleStatus.Mdfn;

		Debug.Log("私の攻撃力は" + atk + "DEATH！");

		await args.ui.showLog("すべての力を爆発させる！");

		//単体ダメージ処理
		await target.singleDamage(args.task, args.ui,
				atk, 0, 0, 0, ElementType.Nomal);
		
	}
}
