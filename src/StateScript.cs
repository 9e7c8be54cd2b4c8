/*
 * Base for state behaviors stored as ScriptableObject assets. Every hook defaults to doing
 * nothing, and the damage hooks return the damage unchanged, so a subclass overrides only the
 * hooks it needs.
 */
using UnityEngine;
using Battle;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using TMPro;

public abstract class StateScript : ScriptableObject
{
    public virtual async UniTask endTurn(StateArgs args) { await UniTask.CompletedTask; }
    public virtual async UniTask endTask(StateArgs args) { await UniTask.CompletedTask; }
    public virtual async UniTask<int> OnDealDamage(State state, Actor stateTarget, Task task, UI ui, int damage) { await UniTask.CompletedTask; return damage; }
    public virtual async UniTask<int> OnReciveDamage(State state, Actor stateTarget, Task task, UI ui, int damage) { await UniTask.CompletedTask; return damage; }
}
