using System.Linq;

// Runs actions and states the way the battle runs them: a Task in a Timeline with the battle
// scene's UI, beforeExec, exec or OnSousai, then endTask and endTurn for the states. Every actor
// gets a large HP and no critical hits, so each hit can be counted.
public abstract class BattleHarness
{
    protected readonly Player player;
    protected readonly Enemy enemy;
    protected readonly Team players, enemies;
    protected Timeline timeline = new Timeline();

    protected BattleHarness()
    {
        Play.Battle();
        players = Play.Team.players;
        enemies = Play.Enemies;
        player = Play.Player;
        enemy = (Enemy)enemies.allMember[0];
        foreach (var actor in players.allMember.Concat(enemies.allMember))
        {
            actor.status.Hp = players.isMember(actor) ? 1000 : 100000;
            actor.battleStatus.reset(actor.status);
            actor.battleStatus.Sat = 0;
        }
    }

    protected static Action Act(string name)
    {
        try
        {
            return AttackList.getData(name).getInstance();
        }
        catch (System.Exception)
        {
            return MagicList.getData(name).getInstance();
        }
    }

    protected Task Add(Action action, Actor user, Actor target, int time)
    {
        var task = players.isMember(user)
            ? new Task(action, user, target, players, enemies)
            : new Task(action, user, target, enemies, players);
        task.time = time;
        timeline.addTask(task);
        return task;
    }

    protected Task Add(string action, Actor user, Actor target, int time) => Add(Act(action), user, target, time);

    protected ActionArgs Args(Task task) => new ActionArgs(task, timeline, Play.UI);
    protected void Exec(Task task) => Play.Run(() => task.action.exec(Args(task)));
    protected void Before(Task task) => Play.Run(() => task.action.beforeExec(Args(task)));

    protected void EndTask(Actor actor)
    {
        foreach (var state in actor.battleStatus.states.ToArray())
            Play.Run(() => state.endTask(new StateArgs(state, actor, timeline, Play.UI)));
    }

    protected void EndTurn(Actor actor)
    {
        foreach (var state in actor.battleStatus.states.ToArray())
            Play.Run(() => state.endTurn(new StateArgs(state, actor, timeline, Play.UI)));
    }

    protected void AddState(Actor actor, string name, Task task = null) =>
        actor.battleStatus.AddState(new State(actor, StateList.getData(name), task));

    protected static (int, int, int, int) Stats(Actor a) =>
        (a.battleStatus.Atk, a.battleStatus.Dfn, a.battleStatus.Matk, a.battleStatus.Mdfn);

    // The HP a run takes from an actor.
    protected static int Taken(Actor actor, System.Action run)
    {
        var before = actor.battleStatus.Hp;
        run();
        return before - actor.battleStatus.Hp;
    }

    protected static int Hit(Actor user, int atk, int dfn, int factor) =>
        Calc.calcDamage(atk, dfn, user.status.Size, factor);
}
