/*
 * One scheduled action: who uses which action on which target, plus both teams, a time that
 * Timeline.sort orders by, and an element. The constructor leaves time at 0 and element at its
 * enum default until they are assigned.
 */
using UnityEngine;
using Battle;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using TMPro;
public class Task
{
    public Action action;
    public Actor user;
    public Actor target;
    public Team targetTeam;
    public Team userTeam;
    public int time;
    public ElementType element;
    public Task(Action action, Actor user, Actor target, Team userTeam, Team targetTeam)
    {
        this.action = action;
        this.user = user;
        this.target = target;
        this.userTeam = userTeam;
        this.targetTeam = targetTeam;

    }
}
