/*
 * Overrides Chu to return true and waits half a second before executing. It then adds ChuState to
 * the user, waits a second and shows a log line, dealing no damage.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class ChuDance : AttackScript
{
	/// <summary>
	/// 混乱属性
	/// </summary>
	public override bool Chu {
		
		get {
			//混乱属性
			return true;
		}
	}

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
		StateData sd = StateList.getData("ChuState");
		State s = new State(args.task.user, sd);
		// The state goes on the user, not the target.
		args.task.user.battleStatus.AddState(s);

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
		Debug.Log("敵を巻き込み踊り出す！");
		await args.ui.showLog("敵を巻き込み踊り出す！");
	}
}
