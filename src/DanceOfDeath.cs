/*
 * Enemy-targeted skill that deals no damage; it puts DeathDanceState on both the user and the
 * target, then pauses one second.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class DanceOfDeath : AttackScript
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

		Actor user = args.task.user;
		Actor target = args.task.target;

		Debug.Log ("貴様も苦しむが良い！！");
		await args.ui.showLog("死の呪いがすべてを蝕む！");
		
		//状態異常データ
		StateData sd = StateList.getData("DeathDanceState");

		//状態異常生成
		State s1 = new State(user, sd);
		user.battleStatus.AddState(s1);

		//状態異常生成
		State s2 = new State(user, sd);
		// A second State is built from the same data so each actor's list holds its own instance;
		// both name the user as source.
		target.battleStatus.AddState(s2);

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}
}
