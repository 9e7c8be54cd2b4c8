/*
 * Sets the task's element to Burn, waits one frame, then logs it and awaits the UI log message.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnchantBurn : SubMagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        args.task.element = ElementType.Burn;
        await UniTask.DelayFrame(1); //デバッグ用は何も処理しないのでディレイ
        Debug.Log("燃焼属性を追加");

        await args.ui.showLog("スキルに燃焼属性が付与された！");
    }
}
