using System;
using UnityEngine;

/// <summary>
/// Builds a test battle: a player team, created once from the first PlayerData entry, and a fresh
/// enemy team of random monsters whose Sizes sum to exactly 5.
/// </summary>
public class TeamData : ScriptableObject
{
    /// <summary>
    /// NonSerialized, so the teams exist only in memory and are not saved with the asset.
    /// </summary>
    [NonSerialized] public Team players;
    [NonSerialized] public Team enemies;

    public void test()
    {
        // 試験用PLキャラクターの生成
        if (players == null)
        {
            Debug.Log("TestPlayer");

            players = new Team();
            Player player = new Player(PlayerData._List[0]);
            players.addMember(player);
        }

        // Runs on every test() call, so repeated calls keep adding six more random actions to the
        // first player.
        for (var i = 0; i < 6; i++)
        {
            players.allMember[0].skills.addAction(getRandomAction());
        }

        // 試験用ENキャラクターの生成
        enemies = new Team();
        int num = 0;
        // Random enemies are drawn until the Sizes sum to exactly 5; one that would exceed 5 is
        // dropped and a new one drawn. For example, sizes 2, 2 and 3 give 4, the 3 is rejected,
        // and a size-1 enemy is needed.
        while (num != 5)
        {
            Enemy monster = createTestEnemy();
            if (num + monster.status.Size <= 5)
            {
                enemies.addMember(monster);
                num += monster.status.Size;
            }
        }

    }

    Action getRandomAction()
    {
        ActionData data;
        // A 50/50 choice between the attack list and the magic list.
        if (new System.Random().Next(100) < 50)
        {
            data = AttackList.getRandomData();
        }
        else
        {
            data = MagicList.getRandomData();
        }

        // Actions not marked randomSelect are rejected and the draw is repeated by recursion.
        if (!data.randomSelect)
        {
            return getRandomAction();
        }

        return data.getInstance();
    }

    Enemy createTestEnemy()
    {
        return MonsterData.getRandomEnemy();
    }

}
