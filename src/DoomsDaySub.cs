/*
 * Shows a log line, then deals single-target damage to the task's target with zero numeric
 * arguments.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class DoomsDaySub : MagicScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){
		Debug.Log("しねぇぇしねぇぇしねぇぇぇぇ！");
		await args.ui.showLog("終末が動き出す！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui,
						0, 0, 0, 0, ElementType.Nomal);
	}
}
