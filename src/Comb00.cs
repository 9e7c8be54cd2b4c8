/*
 * Combo attack whose fourth damage argument is the action's factor times the number of Comb00State
 * entries on the user.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Assertions;

class Comb00 : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Actor target = args.task.target;

		//状態異常データ
		StateData sd = StateList.getData("Comb00State");
		State s = new State(args.task.user, sd);
		args.task.user.battleStatus.AddState(s);

		//状態異常カウント
		int count = 0;
		// The new state is added before counting, so the count is at least one: with two earlier
		// entries still present and factor 5, the hit gets 15.
		foreach(State ss in args.task.user.battleStatus.states){
			if(ss.name == "Comb00State"){
				count++;
			}
		}

		Debug.Log(count + "コンボだどん!");
		await args.ui.showLog("連続してコンボを繫ぐ！");

		//単体ダメージ処理
		await target.singleDamage(args.task, args.ui, 0, 0, 0, args.task.action.factor * count, ElementType.Nomal);
	}
}
