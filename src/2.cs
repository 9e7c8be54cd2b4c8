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
