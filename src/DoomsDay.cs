/*
 * Rewrites the user's own tasks from this one onward to run DoomsDaySub, then attaches
 * DoomsDayState, carrying this task, to the target.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class DoomsDay : MagicScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log("しねぇぇしねぇぇしねぇぇぇぇ！");
		await args.ui.showLog("終末の時が訪れる！");
		//タスクを最大で残り３つに挿入する
		MagicData magicSub = MagicList.getData("DoomsDaySub");
		StateData sd = StateList.getData("DoomsDayState");
		State s = new State(args.task.user, sd, args.task);

		bool flag = false;
		int count = 0;
		foreach(Task task in args.timeline.tasks){
			//自分を見つけた後のタスク
			if(args.task == task) flag = true;
			if(flag && task.user == args.task.user){
				task.action = magicSub.getInstance();
				count++;
			}
			//最大３つ
			if(count == 4){
				break;
			}
		}
		
		args.task.target.battleStatus.AddState(s);
		await UniTask.Delay(TimeSpan.FromSeconds(1f));
			
	}
}
