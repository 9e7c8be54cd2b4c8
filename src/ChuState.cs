/*
 * Both hooks only yield a frame; the state has no effect on stats or damage.
 */
using Cysharp.Threading.Tasks;

class ChuState : StateScript
{
    public override async UniTask endTask(StateArgs args)
    {
        await UniTask.Yield();
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await UniTask.Yield();
    }
}
