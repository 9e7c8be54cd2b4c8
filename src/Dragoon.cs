/*
 * Enemy-targeted attack. Its pre-step swaps the timeline slots of two random tasks owned by
 * target-team members, and exec then deals zero-argument damage.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Dragoon : MagicScript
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
	/// 実行前処理
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask beforeExec(ActionArgs args){

		Debug.Log("ドラグーンの効果によりタイムラインが書き換えられた！");
		await args.ui.showLog("ドラグーンの効果によりタイムラインが書き換えられた！");

		//2つを選択して交換する
		List<int> enemyIndex = new List<int>();
		int i = 0;
		foreach(Task task in args.timeline.tasks){
			if(args.task.targetTeam.isMember(task.user)){
				enemyIndex.Add(i);
			}
			i++;
		}
		
		System.Random rnd = new System.Random();

		// With fewer than two such tasks it returns at once, skipping the swap and the pause after
		// the log line has already been shown.
		if(enemyIndex.Count < 2){
			Debug.Log("敵の行動入れ替えに失敗");
			return;
		}

		// r2 never equals r1. With two entries it is the other one; otherwise the offset 1 +
		// Next(count - 2) spans 1 to count - 2, so four entries and r1 = 1 give r2 of 2 or 3.
		int r1 = rnd.Next(enemyIndex.Count);
		int r2;

		//もし二人しかいなければ２択になる
		if(enemyIndex.Count == 2){
			r2 = (r1 + 1) % 2;
		}else{
			//敵のインデックス
			r2 = (r1 + 1 + rnd.Next(enemyIndex.Count - 2)) % enemyIndex.Count;
		}

		Task task1 = args.timeline.tasks[enemyIndex[r1]];
		Task task2 = args.timeline.tasks[enemyIndex[r2]];

		// Times are saved before the tasks move. Each slot then receives the other task along with
		// the slot's old time, so the slot times stay unchanged.
		int task1Time = task1.time;
		int task2Time = task2.time;

		args.timeline.tasks[enemyIndex[r1]] = task2;
		args.timeline.tasks[enemyIndex[r1]].time = task1Time;
		args.timeline.tasks[enemyIndex[r2]] = task1;
		args.timeline.tasks[enemyIndex[r2]].time = task2Time;

		await UniTask.Delay(TimeSpan.FromSeconds(1f));
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("竜騎士の如き一撃が炸裂する！");
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
	}
}
