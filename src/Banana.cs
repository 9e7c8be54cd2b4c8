/*
 * Shows a log line, then deals single-target damage with all four numeric arguments zero and the
 * Nomal element.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Banana : AttackScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log("食物繊維！");
		await args.ui.showLog("バナナ！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
		
	}
}
