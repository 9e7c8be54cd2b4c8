/*
 * Skill that Magic runs first within its own exec; it sets no ActionType of its own and passes all
 * three hooks to its script.
 */
using Cysharp.Threading.Tasks;

public class SubMagic : Skill
{
    public SubMagic(ActionData data) : base(data)
    {
    }

    public override async UniTask exec(ActionArgs args)
    {
        await script.exec(args);
    }

    public override async UniTask beforeExec(ActionArgs args)
    {
        await script.beforeExec(args);
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await script.OnSousai(args);
    }
}
