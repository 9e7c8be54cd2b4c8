/*
 * Runtime status effect attached to an actor. It copies name, help text and behavior script from a
 * StateData, then forwards the battle hooks to that script. The end-of-turn and end-of-task hooks
 * are skipped when the args' target has HP at or below zero. The damage hooks always run and
 * return whatever damage value the script produces.
 */
using UnityEngine;
using Battle;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using TMPro;
public class State
{
    public string name { get; }
    public string help { get; }
    private StateScript script { get; }
    public Actor user;
    public Task task;
    public State(Actor user, StateData data, Task task = null)
    {
        this.name = data.name;
        this.help = data.help;
        this.script = data.script;
        this.user = user;
        this.task = task;
    }

    public async UniTask endTurn(StateArgs args)
    {
        if (args.target.battleStatus.Hp <= 0) return;
        await this.script.endTurn(args);
        return;
    }
    public async UniTask endTask(StateArgs args)
    {
        if (args.target.battleStatus.Hp <= 0) return;
        await this.script.endTask(args);
        return;
    }
    public async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        return await this.script.OnDealDamage(state, target, task, ui, damage);
    }
    public async UniTask<int> OnReciveDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        return await this.script.OnReciveDamage(state, target, task, ui, damage);
    }
}
