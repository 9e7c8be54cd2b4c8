/*
 * Single-target attack whose fourth numeric damage argument is a quarter of the user's current HP,
 * truncated by integer division, so 37 HP gives 9.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
class Bardor : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args)
	{
		Actor user = args.task.user;
		Debug.Log("残りHPの1/4を威力に変換！" + (user.battleStatus.Hp/4));
		await args.ui.showLog("体力を威力に技を放つ！");

		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 
			user.battleStatus.Hp/4, ElementType.Nomal);
	}
}
