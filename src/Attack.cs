/*
 * Physical-attack skill: the Attack type makes Actor.damage use Atk and Dfn, and all three hooks
 * are passed unchanged to the script.
 */
using Cysharp.Threading.Tasks;

public class Attack : Skill
{
    public Attack(ActionData data) : base(data)
    {
        type = ActionType.Attack;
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
