/*
 * Enemy-targeted attack driven by lost HP: (MaxHp - Hp) / 7, floored at zero, plus one, becomes
 * the fourth damage argument.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class BerserkZone : AttackScript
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

		UI ui = args.ui;
		Actor user = args.task.user;
		Actor target = args.task.target;
		BattleStatus status = user.battleStatus;

		// Integer division truncates, so MaxHp 100 and Hp 30 give 10 and then 11; at full HP the
		// argument is 1.
		int factor = (status.MaxHp - status.Hp)/7;
		if(factor < 0) factor = 0;
		await ui.showLog("受けたダメージを力に技を放つ！");
		//単体ダメージ処理
		await target.singleDamage(args.task, args.ui, 0, 0, 0, factor+1, ElementType.Nomal);
		
	}
}
