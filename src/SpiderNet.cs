/*
 * Self-buff: after a log line it adds SpiderNetState to the user and pauses one second, dealing no
 * damage.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class SpiderNet : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("短所を長所に変える！");

		//状態異常データ
		StateData sd = StateList.getData("SpiderNetState");

		//状態異常生成
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
