/*
 * Self-targeted: shows a log line, then calls singleDamage on the user itself with zero numeric
 * arguments, adding no state.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

class BloodHope : MagicScript
{
	/// <summary>
	/// ターゲットタイプ自分
	/// </summary>
	public override TargetType targetType {
		get {
			//自分指定
			return TargetType.Self;
		}
	}

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="args">引数</param>
	public override async UniTask exec(ActionArgs args){

		Debug.Log ("脳がふるえるぅうぅうう！");
		await args.ui.showLog("自らを傷つけ気分を向上させる！");
		//自傷ダメージ処理
		await args.task.user.singleDamage(args.task, args.ui,
						0, 0, 0, 0, ElementType.Nomal);
		
	}
}
