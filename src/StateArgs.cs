/*
 * Bundles a state, the actor it affects, the timeline and the UI into the single argument passed
 * to the end-of-turn and end-of-task hooks.
 */
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;
using TMPro;
public class StateArgs
{
    public Actor target;
    public State state;
    public Timeline timeline;
    public UI ui;
    public StateArgs(State state, Actor target, Timeline timeline, UI ui)
    {
        this.state = state;
        this.timeline = timeline;
        this.ui = ui;
        this.target = target;
    }
}
