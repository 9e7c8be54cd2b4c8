/*
 * Item action: its type is Item, its hooks are passed to the script, and exec is skipped when the
 * user's HP is zero.
 */
using Cysharp.Threading.Tasks;

internal class Item : Action
{
    public Item(ActionData data) : base(data)
    {
        type = ActionType.Item;
    }

    public override async UniTask exec(ActionArgs args)
    {
        if (args.task.user.battleStatus.Hp > 0) await script.exec(args);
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
