/*
 * Sets the task's element to Flow, waits a frame, then logs it and awaits the UI log message.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnchantFlow : SubMagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Flow;
        await UniTask.DelayFrame(1); //デバッグ用は何も処理しないのでディレイ
        Debug.Log("流動属性を追加");
        await args.ui.showLog("スキルに流動属性が付与された！");
    }
}
