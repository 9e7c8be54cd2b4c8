/*
 * Holds a team's actors in insertion order and applies damage to all of them. A member counts as
 * active when its HP is not exactly zero. multiDamage starts damage on every active member,
 * collects the results in member order, and hands them to the UI as one list.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using TMPro;
public class Team
{
    protected List<Actor> member = new List<Actor>();
    public int Count => member.Count;
    public List<Actor> allMember => member;
    public void addMember(Actor actor)
    {
        member.Add(actor);
    }
    public bool isMember(Actor actor)
    {
        return member.IndexOf(actor) > -1;
    }
    public List<Actor> getActiveMember()
    {
        List<Actor> activeMembers = new List<Actor>();
        foreach(Actor actor in member)
        {
            // Only exactly 0 counts as down, so an actor with negative HP is still returned as
            // active.
            if (actor.battleStatus.Hp == 0) continue;
            activeMembers.Add(actor);
        }
        return activeMembers;
    }

    public async UniTask multiDamage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0, ElementType Element = ElementType.Nomal)
    {
        // All damage calls are started before any is awaited, so they run concurrently. Awaiting
        // them in list order keeps the results in member order for display.
        List<(Actor, UniTask<int> task)> tasks = new List<(Actor, UniTask<int>)>();
        List<(Actor, int)> showDamages = new List<(Actor, int)>();
        foreach (Actor actor in getActiveMember())
        {
            var actorDamage = actor.damage(task, ui, Atk, Dfn, Size, Factor, Element);
            tasks.Add((actor, actorDamage));
        }
        foreach (var (actor, actorTask) in tasks)
        {
            var damage = await actorTask;
            showDamages.Add((actor, damage));
        }
        await ui.damage(showDamages);
    }
}
