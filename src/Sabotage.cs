/*
 * Builds SabotageState with the user as its source and adds it to the target, then pauses one
 * second; no damage is dealt.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Sabotage : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){
		
		await args.ui.showLog("敵の能力を破壊する！");

		//状態異常データ
		StateData sd = StateList.getData("SabotageState");

		//状態異常生成
		State s = new State(args.task.user, sd);
		args.task.target.battleStatus.AddState(s);

		Debug.Log("破壊工作！");

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
