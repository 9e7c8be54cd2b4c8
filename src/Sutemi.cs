/*
 * Deals zero-argument single-target damage first, then adds SutemiState to the user, so the state
 * is placed only after the hit has resolved.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Sutemi : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log("死ぬぅ！");
		await args.ui.showLog("捨て身の一撃が炸裂する！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);

		//状態異常データ
		StateData sd = StateList.getData("SutemiState");

		//状態異常生成
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);
	}
}
