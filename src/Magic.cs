/*
 * Magic skill: the Magic type makes Actor.damage use Matk and Mdfn. exec runs the attached
 * SubMagic to completion before its own script, while the other hooks call only the script.
 */
using Cysharp.Threading.Tasks;

public class Magic : Skill
{
    private readonly SubMagic subMagic;

    public Magic(MagicData data) : base(data)
    {
        subMagic = data.subMagic;
        type = ActionType.Magic;
    }

    public override async UniTask exec(ActionArgs args)
    {
        await subMagic.exec(args);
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
