/*
 * Deals no damage itself; it attaches AtomicOneState, carrying this task, to the target, then logs
 * and pauses one second.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class AtomicOne : MagicScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		//状態異常データ
		StateData sd = StateList.getData("AtomicOneState");

		//状態異常生成
		State s = new State(args.task.user, sd, args.task);
		args.task.target.battleStatus.AddState(s);

		Debug.Log("ターンの最後まで待ってやる！");

		await args.ui.showLog("全てを滅ぼす最強の一撃！");
		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
