/*
 * Chooses an enemy's next action by its comType, always from the skills whose current cost fits
 * its SP, and returns a null target. Types 1 and 2 reroll a Magic or Attack pick with 70% chance,
 * 3 and 4 lean toward cheap skills, and 9 and 10 switch between those and a uniform pick depending
 * on teammates. Any other value picks uniformly.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Random = System.Random;

public class COM
{
    private static readonly Random random = new Random();

    struct args
    {
        public Enemy enemy;
        public Team players;
        public Team enemies;

        public args(Enemy enemy, Team players, Team enemies)
        {
            this.enemy = enemy;
            this.players = players;
            this.enemies = enemies;
        }
    }

    public async UniTask<(Action, Actor)> selectAction(Enemy enemy, Team players, Team enemies)
    {
        var args = new args(enemy, players, enemies);
        // Completes at once; the choice itself is made synchronously.
        await UniTask.CompletedTask;
        switch (enemy.comType)
        {
            case 1:
                return pattern1(args);
            case 2:
                return pattern2(args);
            case 3:
                return pattern3(args);
            case 4:
                return pattern4(args);
            case 9:
                return pattern9(args);
            case 10:
                return pattern10(args);
            default:
                return pattern11(args);
        }
    }

    private (Action, Actor) pattern1(args args)
    {
        var result = pattern11(args); //maジョブの時、多分70%で魔法勝ってしまうので。

        var rand = new Random();
        // A Magic pick is replaced by a fresh uniform pick 70% of the time, and the new pick may
        // be Magic again.
        if (result.Item1.type == ActionType.Magic && rand.Next(100) < 70) result = pattern11(args);

        return result;
    }

    private (Action, Actor) pattern2(args args)
    {
        var result = pattern11(args); //phジョブの時、多分70%で攻撃勝ってしまうので。

        var rand = new Random();
        // Same reroll, applied to Attack picks.
        if (result.Item1.type == ActionType.Attack && rand.Next(100) < 70) result = pattern11(args);

        return result;
    }

    private (Action, Actor) pattern3(args args)
    {
        var actions = args.enemy.skills.getList();
        var actionList = new List<Action>();

        var rand = new Random();

        // 使えるSPのアクションを取得
        for (var i = 0; i < actions.Count; i++)
            if (args.enemy.battleStatus.Sp >= actions[i].cost)
                actionList.Add(actions[i]);

        // アクションリストをcost順にSortする
        actionList.Sort((Action a, Action b) => a.cost - b.cost);
        // Walks up from the cheapest action and stops at each step with 70% chance: with three
        // options the odds are 70%, 21% and 9%, with the last option taking the rest.
        var result = 0;
        for (var i = 0; i < actionList.Count; i++)
        {
            result = i;
            if (rand.Next(100) < 70) break;
        }

        // Needs at least one affordable action, since an empty list has no index 0.
        return (actionList[result], null);
    }

    private (Action, Actor) pattern4(args args)
    {
        var actions = args.enemy.skills.getList();
        var actionList = new List<Action>();

        var rand = new Random();

        // 使えるSPのアクションを取得
        for (var i = 0; i < actions.Count; i++)
            if (args.enemy.battleStatus.Sp >= actions[i].cost)
                actionList.Add(actions[i]);

        // アクションリストをcost順にSortする
        actionList.Sort((Action a, Action b) => a.cost - b.cost);
        // Same cost-weighted walk as pattern3.
        var result = 0;
        for (var i = 0; i < actionList.Count; i++)
        {
            result = i;
            if (rand.Next(100) < 70) break;
        }

        return (actionList[result], null);
    }

    private (Action, Actor) pattern9(args args)
    {
        // ミコト以外の選択
        var mikoto = 0;
        // With no active enemy of comType 4 or 10 the pick is uniform; otherwise it leans toward
        // cheap skills.
        foreach (Enemy enemy in args.enemies.getActiveMember())
            if (enemy.comType == 4 || enemy.comType == 10)
                mikoto++;

        if (mikoto == 0) return pattern11(args);
        return pattern3(args);
    }


    private (Action, Actor) pattern10(args args)
    {
        var hibana = 0;

        // With no active enemy of comType 3 or 9 the pick is uniform; otherwise it uses pattern4.
        foreach (Enemy enemy in args.enemies.getActiveMember())
            if (enemy.comType == 3 || enemy.comType == 9)
                hibana++;

        if (hibana == 0) return pattern11(args);
        return pattern4(args);
    }

    private (Action, Actor) pattern11(args args)
    {
        var actions = args.enemy.skills.getList();
        var actionList = new List<Action>();

        // 使えるSPのアクションを取得
        for (var i = 0; i < actions.Count; i++)
            if (args.enemy.battleStatus.Sp >= actions[i].cost)
                actionList.Add(actions[i]);

        // Next(Count) returns 0 to Count - 1, so callers must ensure at least one action is
        // affordable.
        var result = random.Next(actionList.Count);

        return (actionList[result], null);
    }
}
