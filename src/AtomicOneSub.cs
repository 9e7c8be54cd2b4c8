/*
 * Enemy-targeted hit that writes only a debug log, with no on-screen message, before dealing
 * zero-argument single-target damage.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
class AtomicOneSub : MagicScript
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

		Debug.Log("全てを滅ぼす一撃が炸裂する！");
		await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
	}
}
