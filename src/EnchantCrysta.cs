/*
 * Sets the task's element to Crystal, waits one frame, then logs it and awaits the UI log message.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnchantCrysta : SubMagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Crystal;
        await UniTask.DelayFrame(1); //デバッグ用は何も処理しないのでディレイ
        Debug.Log("結晶属性を追加");
        await args.ui.showLog("スキルに結晶属性が付与された！");
    }
}
