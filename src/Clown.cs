/*
 * Shows a log line, then deals single-target damage with zero numeric arguments and the Nomal
 * element.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class Clown : MagicScript
{
	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		await args.ui.showLog("自らの悲しみを胸に周囲を笑わせる！");
		//単体ダメージ処理
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
	}
}
