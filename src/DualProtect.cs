/*
 * Waits half a second before executing, then adds DualProtectState to the user, pauses one second
 * and shows two log lines, the second naming the user.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class DualProtect : AttackScript
{
	/// <summary>
	/// 実行前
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

		//状態異常データ
		StateData sd = StateList.getData("DualProtectState");

		//状態異常生成
		State s = new State(args.task.user, sd);
		// The state is added before any log appears, so it is already in place while the messages
		// play.
		args.task.user.battleStatus.AddState(s);

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
		Debug.Log("防御の姿勢をとる！");
		await args.ui.showLog("防御の構えをとる！");
		await args.ui.showLog(args.task.user.name + " に" + "2回分のダメージ軽減状態が付与された！");

	}
}
