/*
 * Checks the shipped list assets after Play.Data loads them in the constructor, reading the lists
 * that have no public accessor through a reflected private static field. The checks cover list
 * contents, the pairing between asset scripts and script classes, the refusal of a mismatched
 * script class, the single-character test team, and that the computer opponent picks only skills
 * it can pay for. One test writes a private field on a shared, already loaded asset and puts the
 * value back in a finally block, so tests that run later still see the asset as loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// The shipped assets, loaded as the engine loads them.
public class DataTests
{
    public DataTests() => Play.Data();

    /// <summary>
    /// Reads the non-public static field named "_List" on the given type and casts it to
    /// List&lt;T&gt;. A type without that field makes GetValue run on null and throw, and a list of
    /// another element type fails the cast.
    /// </summary>
    private static List<T> Loaded<T>(Type list) =>
        (List<T>)list.GetField("_List", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    [Fact]
    public void LoadingFillsTheSixStaticLists()
    {
        Assert.Equal(new[] { "リファルス", "ウィッカ", "駒草ひつじ" }, PlayerData._List.Select(p => p.name));
        // Of the distinct monster sizes in ascending order, the smallest four must be 1, 2, 3 and
        // 5. So no monster has size 4 or anything below 1.
        Assert.Equal(new[] { 1, 2, 3, 5 }, MonsterData._List.Select(m => m.size).Distinct().OrderBy(s => s).Take(4));
        Assert.NotEmpty(Loaded<AttackData>(typeof(AttackList)));
        Assert.NotEmpty(Loaded<MagicData>(typeof(MagicList)));
        Assert.Equal(3, Loaded<SubMagicData>(typeof(SubMagicList)).Count);
        Assert.Equal("ChuState", StateList.getData("ChuState").name);
    }

    [Fact]
    public void EveryScriptClassHasAnAssetWhoseScriptAndInstanceAreOfItsKind()
    {
        var scripts = new List<Type>();
        foreach (var data in Loaded<AttackData>(typeof(AttackList)))
        {
            scripts.Add(data.script.GetType());
            // Attack assets build actions of type Attack. Magic assets must build a Magic and
            // carry a sub magic.
            Assert.Equal(ActionType.Attack, data.getInstance().type);
        }
        foreach (var data in Loaded<MagicData>(typeof(MagicList)))
        {
            scripts.Add(data.script.GetType());
            Assert.IsType<Magic>(data.getInstance());
            Assert.NotNull(data.subMagic);
        }
        foreach (var data in Loaded<SubMagicData>(typeof(SubMagicList)))
        {
            scripts.Add(data.script.GetType());
            Assert.IsType<SubMagic>(data.getInstance());
        }
        foreach (var data in Loaded<StateData>(typeof(StateList)))
        {
            scripts.Add(data.script.GetType());
            // A state asset's name must equal its script's class name, which is why
            // StateList.getData("ChuState") finds a state by its class name.
            Assert.Equal(data.name, data.script.GetType().Name);
        }
        // Takes every concrete subclass of ActionScript or StateScript in the assembly that
        // defines Action.
        var classes = typeof(Action).Assembly.GetTypes().Where(t => !t.IsAbstract &&
            (t.IsSubclassOf(typeof(ActionScript)) || t.IsSubclassOf(typeof(StateScript))));
        // One-way check: each such class must be the script type of at least one asset. Assets
        // that share a class, or duplicate entries in scripts, do not matter to Except.
        Assert.Empty(classes.Except(scripts));
    }

    [Fact]
    public void AScriptOfAnotherKindIsRefused()
    {
        var wrong = MagicList.getData("ペイン");
        // getData returns the loaded asset itself, so this write changes the shared entry for
        // every later caller until the finally block runs.
        typeof(ActionData).GetField("className", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wrong, "Banana");
        try
        {
            // xUnit's Throws matches the exact type, so a subclass of Exception raised on reading
            // script would fail this assertion.
            Assert.Throws<Exception>(() => wrong.script);
        }
        finally
        {
            // Writes back "Pain", the value this test takes the asset to hold, even when the
            // assertion above fails.
            typeof(ActionData).GetField("className", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wrong, "Pain");
        }
    }

    [Fact]
    public void TheTestTeamTakesTheFirstCharacterWithSixSkillsAndEnemiesOfFiveSizeUnits()
    {
        var team = Play.Team;
        // Cleared so the assertions see only the team that test() builds.
        team.players = null;
        team.test();
        Assert.Equal("リファルス", Assert.Single(team.players.allMember).name);
        Assert.Equal(6, team.players.allMember[0].skills.getList().Count);
        // The enemies' sizes must add up to exactly 5, for example one of size 5, or sizes 2 and
        // 3.
        Assert.Equal(5, team.enemies.allMember.Sum(e => e.status.Size));
    }

    [Theory]
    [InlineData(1, -1)]
    [InlineData(2, -1)]
    [InlineData(3, -1)]
    [InlineData(4, -1)]
    [InlineData(9, 4)]
    [InlineData(9, -1)]
    [InlineData(10, 3)]
    [InlineData(10, -1)]
    [InlineData(0, -1)]
    public void EachComTypeChoosesAnActionTheEnemyCanPayFor(int comType, int partnerComType)
    {
        // Builds an enemy from the first monster data with the given comType. First throws if no
        // monster has that type.
        Enemy Monster(int type) => new Enemy(MonsterData._List.First(m => m.comType == type));
        var enemy = Monster(comType);
        var enemies = new Team();
        enemies.addMember(enemy);
        // With comTypes 9 and 10, a second run adds a partner of comType 4 or 3 to the enemy team.
        if (partnerComType >= 0) enemies.addMember(Monster(partnerComType));
        // Tries every SP value from the cheapest skill's cost up to the enemy's maximum SP, making
        // twenty selections at each value with an empty opposing team.
        for (var sp = enemy.skills.getMinSp(); sp <= enemy.battleStatus.MaxSp; sp++)
            for (var i = 0; i < 20; i++)
            {
                enemy.battleStatus.Sp = sp;
                enemy.skills.resetAdditionalCost();
#pragma warning disable xUnit1031 // selectAction completes at once
                var (action, _) = new COM().selectAction(enemy, new Team(), enemies).GetAwaiter().GetResult();
#pragma warning restore xUnit1031
                Assert.Contains(action, enemy.skills.getList());
                // The chosen action must be one of the enemy's own skills and cost no more than
                // the SP set for this round.
                Assert.True(action.cost <= sp);
            }
    }
}
