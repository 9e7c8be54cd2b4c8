/*
 * Base ScriptableObject holding an action's behaviour. By default it targets an enemy and is not
 * Chu, and its before and clash hooks finish at once, so a subclass only has to implement exec.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public abstract class ActionScript : ScriptableObject
{
    public virtual TargetType targetType => TargetType.Enemy;
    public virtual bool Chu => false;

    public virtual async UniTask beforeExec(ActionArgs args)
    {
        await UniTask.CompletedTask;
    }

    public virtual async UniTask OnSousai(ActionArgs args)
    {
        await UniTask.CompletedTask;
    }

    public abstract UniTask exec(ActionArgs args);
}
