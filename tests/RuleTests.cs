/*
 * Checks battle rules that need only the loaded data and no running scene, by calling the
 * calculators, status objects, action slots and teams directly. Each expected number is pinned to
 * the result the code gives for the inputs shown.
 */
using System.Linq;
using Xunit;

// The rules that need no scene: damage, elements, status clamps, action slots, teams.
public class RuleTests
{
    public RuleTests() => Play.Data();

    [Fact]
    public void DamageScalesWithTheAttackToDefenceRatioSizeAndFactorAndTruncates()
    {
        // For example, attack 20 against defence 10 at size 4 with factor 25 gives 61. Attack 10
        // against defence 3 at size 0 with factor 10 gives 34.
        Assert.Equal(61, Calc.calcDamage(20, 10, 4, 25));
        Assert.Equal(34, Calc.calcDamage(10, 3, 0, 10));
    }

    [Fact]
    public void EachElementBeatsTheOneBeforeItInTheCycleAndNomalIsNeutral()
    {
        // Crystal beats Burn, Flow beats Crystal, and Burn beats Flow, each at ×1.5. The reverse
        // pairing gives 1/1.5, and equal elements or Nomal on either side give 1.0. The
        // comparisons are to three decimal places.
        Assert.Equal(1.5, Calc.calcElement(ElementType.Crystal, ElementType.Burn), 3);
        Assert.Equal(1.5, Calc.calcElement(ElementType.Flow, ElementType.Crystal), 3);
        Assert.Equal(1.5, Calc.calcElement(ElementType.Burn, ElementType.Flow), 3);
        Assert.Equal(1 / 1.5, Calc.calcElement(ElementType.Burn, ElementType.Crystal), 3);
        Assert.Equal(1.0, Calc.calcElement(ElementType.Flow, ElementType.Flow), 3);
        Assert.Equal(1.0, Calc.calcElement(ElementType.Nomal, ElementType.Burn), 3);
        Assert.Equal(1.0, Calc.calcElement(ElementType.Crystal, ElementType.Nomal), 3);
    }

    [Fact]
    public void ResetDerivesBattleStatsAndHpAndSpStayWithinZeroAndMax()
    {
        var status = new ActorStatus { Hp = 100, Sp = 100, Size = 1, Atk = 10, Dfn = 20, Matk = 30, Mdfn = 40 };
        var battle = new BattleStatus();
        battle.reset(status);
        // From this status, reset gives Hp 62 and Sp 15, and each of the four stats comes out 5
        // above its base: Atk 10 becomes 15, and Mdfn 40 becomes 45.
        Assert.Equal((62, 15, 15, 25, 35, 45), (battle.Hp, battle.Sp, battle.Atk, battle.Dfn, battle.Matk, battle.Mdfn));
        // Adding 500 stops at the maximums of 62 and 15. Taking 500 away stops at 0 rather than
        // going negative.
        battle.Hp += 500;
        battle.Sp += 500;
        Assert.Equal((62, 15), (battle.Hp, battle.Sp));
        battle.Hp -= 500;
        battle.Sp -= 500;
        Assert.Equal((0, 0), (battle.Hp, battle.Sp));
        // resetSp refills SP to its maximum of 15.
        battle.resetSp();
        Assert.Equal(15, battle.Sp);
    }

    [Fact]
    public void ASlotHoldsSixActionsAndGivesTheCheapestCostAndTheActionsOfAType()
    {
        var slot = new ActionSlot();
        var names = new[] { "斬五道", "瞬撃", "バナナ" };
        foreach (var name in names) Assert.True(slot.addAction(AttackList.getData(name).getInstance()));
        foreach (var name in new[] { "ペイン", "ステラ", "グングニル" })
            Assert.True(slot.addAction(MagicList.getData(name).getInstance()));
        // A seventh action is refused with false and is left out of the list.
        Assert.False(slot.addAction(AttackList.getData("唯閃").getInstance()));
        Assert.Equal(6, slot.getList().Count);
        // The cheapest of the six held actions costs 1.
        Assert.Equal(1, slot.getMinSp());
        // getList(type) keeps the order in which the actions were added.
        Assert.Equal(names, slot.getList(ActionType.Attack).Select(a => a.name));
        Assert.Equal(3, slot.getList(ActionType.Magic).Count);
        Assert.Empty(slot.getList(ActionType.Item));
    }

    [Fact]
    public void OnlyMembersWithHpLeftAreActiveAndMembershipIsByIdentity()
    {
        var team = new Team();
        var first = MonsterData.getRandomEnemy();
        var second = MonsterData.getRandomEnemy();
        team.addMember(first);
        team.addMember(second);
        first.battleStatus.Hp = 0;
        // The member with Hp 0 drops out of the active list but is still a member.
        Assert.Equal(new Actor[] { second }, team.getActiveMember());
        Assert.True(team.isMember(first));
        // A newly generated enemy is not a member even if it has the same data, because membership
        // is by identity.
        Assert.False(team.isMember(MonsterData.getRandomEnemy()));
    }
}
