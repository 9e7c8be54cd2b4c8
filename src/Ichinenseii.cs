/*
 * Shows a log line and deals zero-argument single-target damage. Only after that hit does it add
 * IchinenseiiState to the user, although the state data is fetched earlier.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Ichinenseii : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log("感謝の一万回正拳突き!");
		await args.ui.showLog("感謝の一万回正拳突き!");

		//状態異常データ
		StateData sd = StateList.getData("IchinenseiiState");
	
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);	

		//状態異常生成
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);
	}
}
