/*
 * Checks action and state scripts on a live battle scene by putting tasks on the harness timeline
 * and running them through Play.Run, as the battle does. Damage is measured with Taken and
 * compared with Hit, which is computed from the stats as they stand just before each run. Tests
 * that reorder tasks give each loop pass a new Timeline so earlier tasks do not carry over. States
 * are added directly and then driven with EndTask and EndTurn, the calls the battle makes after
 * each task and each turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each action script and state script, run as the battle runs it.
public class SkillTests : BattleHarness
{
    [Fact]
    public void SingleHitsTakeTheArgumentsTheirScriptsAskFor()
    {
        var b = player.battleStatus;
        var e = enemy.battleStatus;
        void Expect(string action, int expected) =>
            Assert.Equal(expected, Taken(enemy, () => Exec(Add(action, player, enemy, 10))));

        // バルドル uses a quarter of the user's current Hp as its factor.
        Expect("バルドル", Hit(player, b.Atk, e.Dfn, b.Hp / 4));
        // With 70 Hp gone, バーサークゾーン's factor is 70 / 7 + 1 = 11.
        b.Hp -= 70;
        Expect("バーサークゾーン", Hit(player, b.Atk, e.Dfn, 70 / 7 + 1));
        // アサルトアーマー attacks with the sum of the user's four stats.
        Expect("アサルトアーマー", Hit(player, b.Atk + b.Dfn + b.Matk + b.Mdfn, e.Dfn, 20));
        AddState(player, "ChuState");
        AddState(player, "ChuState");
        // With two ChuStates on the user, the expected factor is 10 * 3 = 30.
        Expect("エンチャントブレード", Hit(player, b.Atk, e.Dfn, 10 * 3));
        // 唯閃 sets the target's defence to 1.
        Expect("唯閃", Hit(player, b.Atk, 1, 20));
        Expect("モードシュラッグ", 40);
        Expect("斬五道", 5 * Hit(player, b.Atk, e.Dfn, 8));
        // This enemy task at time 12 makes ガッツ斬り's factor 3 * (12 - 2) + 1 = 31.
        Add("通常攻撃", enemy, player, 12);
        Expect("ガッツ斬り", Hit(player, b.Atk, e.Dfn, 3 * (12 - 2) + 1));
    }

    [Fact]
    public void TeamHitsStrikeEveryActiveEnemy()
    {
        var b = player.battleStatus;
        // When there is a second enemy, it is killed so the loop can check that a team hit skips
        // it.
        var dead = enemies.allMember.Count > 1 ? enemies.allMember[1] : null;
        if (dead != null) dead.battleStatus.Hp = 0;
        foreach (var (action, atk, factor) in new[] { ("薙ぎ払い", b.Atk, 15), ("グングニル", b.Matk, 20) })
        {
            var before = enemies.allMember.Select(x => x.battleStatus.Hp).ToList();
            Exec(Add(action, player, enemy, 10));
            for (var i = 0; i < enemies.Count; i++)
            {
                var x = enemies.allMember[i].battleStatus;
                var defence = action == "薙ぎ払い" ? x.Dfn : x.Mdfn;
                // Each living enemy takes the hit worked out from its own defence (Dfn for the
                // attack, Mdfn for the magic), and the dead one takes 0.
                Assert.Equal(x == dead?.battleStatus ? 0 : Hit(player, atk, defence, factor), before[i] - x.Hp);
            }
        }
    }

    [Fact]
    public void EnemyScriptsHitWithTheirElementAndSelfHitsStrikeTheUser()
    {
        var e = enemy.battleStatus;
        var p = player.battleStatus;
        // Against a Crystal target, Burn hits ×1/1.5 and Flow hits ×1.5, each truncated to an int
        // after the multiplication.
        player.element = ElementType.Crystal;
        void Expect(string action, int atk, double rate) =>
            Assert.Equal((int)(Hit(enemy, atk, p.Dfn, 10) * rate), Taken(player, () => Exec(Add(action, enemy, player, 10))));

        Expect("燃焼攻撃", e.Atk, 1 / 1.5);
        Expect("流動攻撃", e.Atk, 1.5);
        Expect("結晶魔法", e.Matk, 1);
        Expect("通常攻撃", e.Atk, 1);
        player.element = ElementType.Nomal;
        // ブラッドホープ hits its user with the user's own Matk against the user's own Mdfn.
        Assert.Equal(Hit(player, p.Matk, p.Mdfn, 5), Taken(player, () => Exec(Add("ブラッドホープ", player, player, 10))));
        // ラストオファリング targets the enemy, yet the HP comes off the user, and it leaves a single
        // LastOfferingState on the user.
        Assert.Equal(Hit(player, p.Atk, p.Dfn, 10), Taken(player, () => Exec(Add("ラストオファリング", player, enemy, 10))));
        Assert.Equal("LastOfferingState", Assert.Single(p.states).name);
    }

    [Fact]
    public void FirstStrikeSkillsMoveTheirTaskOneSlotEarlierButNeverPastTheFirst()
    {
        foreach (var name in new[] { "アイギス", "グングニル", "ピナーカ", "ヤサカニ" })
        {
            timeline = new Timeline();
            var first = Add("通常攻撃", enemy, player, 12);
            var second = Add("通常攻撃", enemy, player, 11);
            var task = Add(name, player, enemy, 10);
            // One beforeExec moves the task from third to second. The times stay 12, 11, 10 in
            // list order, so a moved task takes on the time of the slot it lands in.
            Before(task);
            Assert.Equal(new[] { first, task, second }, timeline.tasks);
            Assert.Equal(new[] { 12, 11, 10 }, timeline.tasks.Select(t => t.time));
            Before(task);
            Before(task);
            // Two more calls leave the task first, so a call while it is already first changes
            // nothing.
            Assert.Equal(new[] { task, first, second }, timeline.tasks);
            Assert.Equal(new[] { 12, 11, 10 }, timeline.tasks.Select(t => t.time));
        }
    }

    [Fact]
    public void TimeSkillsSwapTwoTasksOfTheTargetTeamKeepingTheSlotTimesOrDoNothingWithFewer()
    {
        foreach (var name in new[] { "ドラグーン", "ダイナモ", "ヒューマニズム", "ネチェシタ" })
        {
            timeline = new Timeline();
            var early = Add("通常攻撃", enemy, player, 14);
            var task = Add(name, player, enemy, 13);
            var late = Add("通常魔法", enemy, player, 12);
            Before(task);
            // The two enemy tasks around the skill swap places and take each other's slot times:
            // the one from time 12 now runs first at 14.
            Assert.Equal(new[] { late, task, early }, timeline.tasks);
            Assert.Equal(new[] { 14, 13, 12 }, timeline.tasks.Select(t => t.time));

            timeline = new Timeline();
            var only = Add("通常攻撃", enemy, player, 14);
            task = Add(name, player, enemy, 13);
            Before(task);
            // With only one task on the target's side, nothing moves and its time stays 14.
            Assert.Equal(new[] { only, task }, timeline.tasks);
            Assert.Equal(14, only.time);
        }
    }

    [Fact]
    public void HumanismHitsOnlyWhenItsUsersTimeToItsNextTaskCoversTheEnemiesTimeLeft()
    {
        player.battleStatus.Sp = 0;
        enemy.battleStatus.Sp = 8;
        var task = Add("ヒューマニズム", player, enemy, 13);
        Add("通常攻撃", enemy, player, 12);
        var next = Add("瞬撃", player, enemy, 3);
        // The player's next task is at 3, ten time units after this one at 13, and the skill hits.
        Assert.True(Taken(enemy, () => Exec(task)) > 0);
        // Moving that next task to 11 leaves a gap of 2, and the same run then deals nothing.
        next.time = 11;
        Assert.Equal(0, Taken(enemy, () => Exec(task)));
    }

    [Fact]
    public void AHealRaisesTheTargetsHpAndShowsAtItsPlace()
    {
        var e = enemy.battleStatus;
        e.Hp -= 500;
        var hp = e.Hp;
        // A heal runs the task's numbers as a gain: Atk against the target's Dfn with factor 10
        // comes back as added Hp.
        Play.Run(() => enemy.singleHeal(Add("通常攻撃", player, enemy, 10), Play.UI));
        Assert.Equal(Hit(player, player.battleStatus.Atk, e.Dfn, 10), e.Hp - hp);
        var index = enemies.getActiveMember().IndexOf(enemy);
        // The heal display sits at x = (index - 2) * 200 and y = 300, where index is the target's
        // place among the active enemies. For example, index 0 gives x = -400.
        Assert.Equal(new Vector3((index - 2) * 200, 300, 0), GameObject.Find("UI/Heal").GetComponent<RectTransform>().localPosition);
    }

    [Theory]
    [InlineData("ベット", 0, "BetBuffState")]
    [InlineData("ベット", 3, "BetDebuffState")]
    [InlineData("コール", 1, "CallBuffState")]
    [InlineData("コール", 0, "CallDebuffState")]
    [InlineData("ジャックポット", 4, "JackpotBuffState")]
    [InlineData("ジャックポット", 2, "JackpotDebuffState")]
    [InlineData("レイズ", 4, "RaiseBuffState")]
    [InlineData("レイズ", 3, "RaiseDebuffState")]
    public void GamblesPickBuffOrDebuffByTheirTasksIndex(string action, int index, string state)
    {
        // Adds index enemy tasks at times 20, 19, and so on, all later than 10. The gamble task at
        // time 10 therefore lands at exactly that index, which decides whether it buffs or
        // debuffs.
        for (var i = 0; i < index; i++) Add("通常攻撃", enemy, player, 20 - i);
        Exec(Add(action, player, player, 10));
        Assert.Equal(state, Assert.Single(player.battleStatus.states).name);
    }

    [Theory]
    [InlineData("BetBuffState")]
    [InlineData("BetDebuffState")]
    [InlineData("CallBuffState")]
    [InlineData("CallDebuffState")]
    [InlineData("JackpotBuffState")]
    [InlineData("JackpotDebuffState")]
    [InlineData("LastOfferingState")]
    [InlineData("RaiseBuffState")]
    [InlineData("RaiseDebuffState")]
    [InlineData("SabotageState")]
    [InlineData("SpiderNetState")]
    [InlineData("SutemiState")]
    public void ABuffOrDebuffChangesStatsAtTheFirstEndTaskGivesThemBackAtEndTurnAndLeaves(string name)
    {
        // Only the first EndTask changes the stats. The first EndTurn gives them back and removes
        // the state, and a second EndTurn then has nothing left to undo.
        var before = Stats(player);
        AddState(player, name);
        EndTask(player);
        var changed = Stats(player);
        Assert.NotEqual(before, changed);
        EndTask(player);
        Assert.Equal(changed, Stats(player));
        EndTurn(player);
        Assert.Equal(before, Stats(player));
        Assert.Empty(player.battleStatus.states);
        EndTurn(player);
        Assert.Equal(before, Stats(player));
    }

    [Fact]
    public void SabotageLowersTwoDifferentStatsAndSpiderNetDoublesTheLowest()
    {
        var (atk, dfn, matk, mdfn) = Stats(player);
        AddState(player, "SabotageState");
        EndTask(player);
        var after = Stats(player);
        // Exactly two of the four stats must have dropped.
        Assert.Equal(2, new[] { after.Item1 < atk, after.Item2 < dfn, after.Item3 < matk, after.Item4 < mdfn }.Count(x => x));
        EndTurn(player);
        AddState(player, "SpiderNetState");
        EndTask(player);
        // After Sabotage's change is undone, SpiderNet doubles Matk here and leaves the other
        // three as they were.
        Assert.Equal((atk, dfn, matk * 2, mdfn), Stats(player));
    }

    [Fact]
    public void StellaAndFourDimentionHitAtTheThirdEndTaskAndDoomsDayAtTheFifth()
    {
        var b = player.battleStatus;
        var e = enemy.battleStatus;
        // Each entry gives the expected hit and the EndTask call on which it lands. フォーディメンション
        // adds a flat 50 + 50 to its hit.
        foreach (var (action, hit, ends) in new[] { ("ステラ", Hit(player, b.Matk, e.Mdfn, 30), 3),
                     ("フォーディメンション", Hit(player, b.Matk, e.Mdfn, 20) + 50 + 50, 3),
                     ("ドゥームズデイ", Hit(player, b.Matk, e.Mdfn, 15), 5) })
        {
            timeline = new Timeline();
            var task = Add(action, player, enemy, 10);
            Add("ペイン", player, enemy, 8);
            // The exec itself deals nothing and puts the state on the enemy. The earlier EndTask
            // calls deal nothing, and the last one deals the hit and removes the state.
            Assert.Equal(0, Taken(enemy, () => Exec(task)));
            for (var i = 1; i < ends; i++) Assert.Equal(0, Taken(enemy, () => EndTask(enemy)));
            Assert.Equal(hit, Taken(enemy, () => EndTask(enemy)));
            Assert.Empty(e.states);
        }
    }

    [Fact]
    public void AtomicOneSenshuAndDeathDanceHitAtEndTurn()
    {
        var b = player.battleStatus;
        var e = enemy.battleStatus;
        Assert.Equal(0, Taken(enemy, () => Exec(Add("アトミックワン", player, enemy, 10))));
        // アトミックワン's exec deals nothing, and the hit of factor 40 comes on the target's EndTurn.
        Assert.Equal(Hit(player, b.Matk, e.Mdfn, 40), Taken(enemy, () => EndTurn(enemy)));

        timeline = new Timeline();
        var senshu = Add("一日千秋", player, enemy, 10);
        Add("瞬撃", player, enemy, 9);
        Add("通常攻撃", enemy, player, 8);
        // The first exec of 一日千秋 deals a normal factor-10 hit. A second exec leaves exactly one
        // state on the target.
        Assert.Equal(Hit(player, b.Atk, e.Dfn, 10), Taken(enemy, () => Exec(senshu)));
        Exec(senshu);
        Assert.Single(e.states);
        // At EndTurn that state hits with factor (int)(10 * 1.5f * 1.5f) = 22 and then leaves.
        Assert.Equal(Hit(player, b.Atk, e.Dfn, (int)(10 * 1.5f * 1.5f)), Taken(enemy, () => EndTurn(enemy)));
        Assert.Empty(e.states);

        Exec(Add("死の舞踏", player, enemy, 7));
        // 死の舞踏 hits both sides at EndTurn with fixed stats of 50 against 50 and factor 20. Each
        // side's size enters Hit, so the two amounts can differ.
        Assert.Equal(Hit(enemy, 50, 50, 20), Taken(enemy, () => EndTurn(enemy)));
        Assert.Equal(Hit(player, 50, 50, 20), Taken(player, () => EndTurn(player)));
    }

    [Fact]
    public void DualProtectHalvesTwoHits()
    {
        Exec(Add("デュアルプロテクト", player, enemy, 10));
        var full = Hit(enemy, enemy.battleStatus.Atk, player.battleStatus.Dfn, 10);
        // The first two hits take full / 2 with integer division, for example 41 / 2 = 20. The
        // third hit is full again.
        foreach (var expected in new[] { full / 2, full / 2, full })
            Assert.Equal(expected, Taken(player, () => Exec(Add("通常攻撃", enemy, player, 9))));
    }

    [Fact]
    public void Comb00GrowsWithItsStackAndBreaksOnAnotherAction()
    {
        var b = player.battleStatus;
        var e = enemy.battleStatus;
        Assert.Equal(Hit(player, b.Atk, e.Dfn, 10), Taken(enemy, () => Exec(Add("Comb00", player, enemy, 10))));
        // The second Comb00 in a row doubles the factor from 10 to 20.
        Assert.Equal(Hit(player, b.Atk, e.Dfn, 20), Taken(enemy, () => Exec(Add("Comb00", player, enemy, 8))));
        Assert.Equal(Hit(player, b.Atk, e.Dfn, 20), Taken(enemy, () => Exec(Add("瞬撃", player, enemy, 6))));
        // A different action ends the stack, and no state is left on the user.
        Assert.Empty(b.states);
    }

    [Fact]
    public void IchinenseiiStrikesHarderWhileRepeatedAndLeavesOnAnotherAction()
    {
        var normal = Hit(player, player.battleStatus.Atk, enemy.battleStatus.Dfn, 20);
        Assert.Equal(normal, Taken(enemy, () => Exec(Add("一念誠意", player, enemy, 10))));
        // Repeating 一念誠意 gives (int)(normal * 1.2). Another action drops it back to normal and
        // removes the state.
        Assert.Equal((int)(normal * 1.2), Taken(enemy, () => Exec(Add("一念誠意", player, enemy, 8))));
        Assert.Equal(normal, Taken(enemy, () => Exec(Add("瞬撃", player, enemy, 6))));
        Assert.Empty(player.battleStatus.states);
    }

    [Fact]
    public void AigisRaisesDefenceUntilAHit()
    {
        var dfn = player.battleStatus.Dfn;
        Exec(Add("アイギス", player, player, 10));
        EndTask(player);
        // The first EndTask raises Dfn by half of itself with integer division, for example 25 +
        // 12 = 37.
        Assert.Equal(dfn + dfn / 2, player.battleStatus.Dfn);
        EndTask(player);
        Assert.Equal(dfn + dfn / 2, player.battleStatus.Dfn);
        Exec(Add("通常攻撃", enemy, player, 9));
        EndTask(player);
        // After the user is hit, the next EndTask gives the Dfn back and removes the state.
        Assert.Equal(dfn, player.battleStatus.Dfn);
        Assert.Empty(player.battleStatus.states);
    }

    [Fact]
    public void KonohaSendsTheOpposingTaskAtTheSameTimeBackAtItsUser()
    {
        var konoha = Add("木の葉返し", player, enemy, 10);
        Add("通常攻撃", enemy, player, 10);
        var other = (Enemy)enemies.allMember.Last();
        Add("通常攻撃", other, player, 9);
        var e = enemy.battleStatus;
        var otherHp = other.battleStatus.Hp;
        // OnSousai is called directly. The enemy's task at the same time 10 comes back on the
        // enemy, with its own Atk against its own Dfn at factor 30.
        Assert.Equal(Hit(enemy, e.Atk, e.Dfn, 30), Taken(enemy, () => Play.Run(() => konoha.action.OnSousai(Args(konoha)))));
        // Another enemy's task at time 9 does nothing. When there is only one enemy, other is that
        // same enemy and the check passes as it stands.
        Assert.True(other == enemy || otherHp == other.battleStatus.Hp);
    }

    [Fact]
    public void DoomsDayTurnsUpToThreeOfItsUsersLaterTasksIntoDoomsDaySub()
    {
        var doomsDay = Add("ドゥームズデイ", player, enemy, 12);
        var mine = Enumerable.Range(0, 4).Select(i => Add("瞬撃", player, enemy, 11 - i)).ToList();
        var theirs = Add("通常攻撃", enemy, player, 9);
        Exec(doomsDay);
        // Only the first three of the user's four later tasks become DoomsDaySub. The enemy's task
        // keeps its action.
        Assert.Equal(new[] { "DoomsDaySub", "DoomsDaySub", "DoomsDaySub", "瞬撃" }, mine.Select(t => t.action.name));
        Assert.Equal("通常攻撃", theirs.action.name);
    }

    [Fact]
    public void AMagicRunsItsSubMagicFirstAndTheEnchantSetsTheTasksElement()
    {
        var data = MagicList.getData("ペイン");
        Action pain;
        // Each getInstance can change the asset's sub magic, so this loops until the sub magic is
        // "クリスタ".
        do pain = data.getInstance();
        while (data.subMagic.name != "クリスタ");
        enemy.element = ElementType.Burn;
        var task = Add(pain, player, enemy, 10);
        var hit = Hit(player, player.battleStatus.Matk, enemy.battleStatus.Mdfn, 20);
        // The Crystal sub magic runs first and sets the task's element to Crystal, so the hit on a
        // Burn target is ×1.5.
        Assert.Equal((int)(hit * 1.5), Taken(enemy, () => Exec(task)));
        Assert.Equal(ElementType.Crystal, task.element);
    }

    [Fact]
    public void FiveChuStatesEndTheBattle()
    {
        // Five ChuStates on the player, with attacks taken whenever the menu waits, must end the
        // battle in a win.
        for (var i = 0; i < 5; i++) AddState(player, "ChuState");
        Assert.True(Play.Until(() =>
        {
            if (Play.Choosing) Play.TakeAttack();
            return Play.Logged("おどってないよるをしらない！WIN！");
        }));
        Assert.True(Play.Until(() => Play.Screen.Contains("LogText: YOU WIN")));
        Assert.True(Play.Until(() => Engine.sceneName == "menu"));
        // Exactly one "行動選択" line is logged, so the battle ended before a second choice.
        Assert.Single(Debug.logged, l => l.StartsWith("行動選択"));
    }
}
