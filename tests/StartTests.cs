/*
 * Drives the menu and battle scenes with simulated key presses and fixed 0.05-second frames
 * through Play, checking what the screen dump, the log and the scene objects show. Each test loads
 * its scene afresh through Play.Scene or Play.Battle, and waiting loops take an affordable attack
 * whenever the action menu is open, so a battle moves forward without any input choices beyond the
 * first.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start: the menu and the battle scene, keys pressed as a player would.
public class StartTests
{
    [Fact]
    public void RightShowsTheSecondCharacterAndEnterStartsTheBattleWithExactlyThatPlayer()
    {
        Play.Scene("menu");
        Play.Frames(2);
        Assert.Contains("name: リファルス", Play.Screen);
        // RightArrow moves from the first character to the second.
        Play.Press(KeyCode.RightArrow);
        Assert.Contains("name: ウィッカ", Play.Screen);
        Assert.Contains("type: 魔法タイプ", Play.Screen);
        // Return loads batlescene right away, and the team then holds only the chosen character.
        Play.Press(KeyCode.Return);
        Assert.Equal("batlescene", Engine.sceneName);
        Assert.True(Play.Until(() => Play.Logged("行動選択")));
        Assert.Equal("ウィッカ", Assert.Single(Play.Team.players.allMember).name);
    }

    [Fact]
    public void AWholeBattleFromTheMenuEndsInWinOrLossAndTheMenuAgain()
    {
        Play.Scene("menu");
        Play.Frames(2);
        Play.Press(KeyCode.Return);
        // Takes an attack at each choice until the screen shows a win or a loss, allowing up to
        // 100000 frames.
        Assert.True(Play.Until(() =>
        {
            if (Play.Choosing) Play.TakeAttack();
            var screen = Play.Screen;
            return screen.Contains("LogText: YOU WIN") || screen.Contains("LogText: YOU LOSE");
        }, 100000));
        // At least one "Time: " line announcing "が発動！" must have been logged during the battle.
        Assert.Contains(Debug.logged, l => l.StartsWith("Time: ") && l.Contains("が発動！"));
        Assert.True(Play.Until(() => Engine.sceneName == "menu"));
        Play.Frames(2);
        // Back in the menu, the first character shows again.
        Assert.Contains("name: リファルス", Play.Screen);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void ASkillTheSpDoesNotCoverIsGreyAndCannotBeTakenEscGoesBackAndTheHelpNamesTheCost()
    {
        Play.Battle();
        // With 4 SP, the first affordable attack leaves 2, as the following lines check.
        Play.Player.battleStatus.Sp = 4;
        Play.TakeAttack();
        Assert.True(Play.Until(() => Play.Choosing));
        Assert.Contains("残りSP:2", Play.Screen);
        Play.Press(KeyCode.Return);
        var zangodou = GameObject.Find("UI/SelectAction/Attack/Button1");
        Assert.Contains("Button1/Text: 斬五道", Play.Screen);
        // 斬五道 is shown but disabled and drawn in #555555, while the help text names a cost of 2.
        Assert.False(zangodou.GetComponent<Button>().interactable);
        ColorUtility.TryParseHtmlString("#555555", out var grey);
        Assert.Equal(grey, zangodou.GetComponentInChildren<TMP_Text>().color);
        Assert.Contains("SkillHelpUI/Text: 消費SP2。", Play.Screen);
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(zangodou);
        Play.Press(KeyCode.Return);
        // Selecting it by hand and pressing Return does not complete the choice.
        Assert.False(Play.SelectAction.methodCompleted);
        Play.Press(KeyCode.Escape);
        // Escape returns to the "攻撃" category and hides the attack buttons.
        Assert.Equal("攻撃", Play.Selected.name);
        Assert.DoesNotContain("Button1/Text", Play.Screen);
    }

    [Fact]
    public void TheTargetArrowFollowsScreenOrderAndSkipsTheDead()
    {
        // Reloads the battle until there are at least three enemies, because the test needs a
        // middle one to kill.
        do Play.Battle();
        while (Play.Enemies.Count < 3);
        var target = GameObject.Find("UI/Target").GetComponent<UISelectTarget>();
        var actors = GameObject.Find("3D").GetComponent<Actors3D>();
        float X(int i) => actors.getActorTransform(Play.Enemies.allMember[i]).x;
        var first = target.selectTarget();
        Play.Press(KeyCode.RightArrow);
        var second = target.selectTarget();
        // RightArrow moves to an enemy further right on screen, and LeftArrow comes back to the
        // first.
        Assert.True(X(second) > X(first));
        Play.Press(KeyCode.LeftArrow);
        Assert.Equal(first, target.selectTarget());
        Play.Enemies.allMember[second].battleStatus.Hp = 0;
        Play.Press(KeyCode.RightArrow);
        // Once the second enemy is dead, RightArrow skips it and moves further right.
        Assert.True(X(target.selectTarget()) > X(second));
        Play.TakeAttack();
        Assert.True(Play.Until(() => Play.Logged("リファルス 15:")));
        // The player's task on the timeline targets the enemy that the arrow last selected.
        Assert.Equal(Play.Enemies.allMember[target.selectTarget()], Play.UI.GetComponentInChildren<UITimeline>()
            .GetComponentsInChildren<UITask>().Select(t => t.getTask()).First(t => t.user == Play.Player).target);
    }

    [Fact]
    public void TasksAtOneTimeOnBothSidesClashAndRunOnSousaiInsteadOfExec()
    {
        Play.Battle();
        Play.Player.battleStatus.Sp = 10;
        Play.Press(KeyCode.Return);
        // Three presses down reach the skill whose help text gives cost 3 and "相殺".
        for (var i = 0; i < 3; i++) Play.Press(KeyCode.DownArrow);
        Assert.Contains("SkillHelpUI/Text: 消費SP3。相殺", Play.Screen);
        Play.Press(KeyCode.Return);
        Assert.True(Play.Until(() =>
        {
            if (Play.Choosing) Play.TakeAttack();
            return Play.Logged("Time: 10 相殺が発生した！") && Play.Logged("遠慮はいらんぞ！");
        }));
        Assert.False(Play.Logged("遠慮はいらんぞ？！攻撃してくれよ！"));
    }

    [Fact]
    public void TheLogKeepsFiveLinesAndTheTimelineHidesTheEnemyTasksButOne()
    {
        Play.Battle();
        var enemyTasks = Play.UI.GetComponentsInChildren<UITask>().Where(t => t.getTask().user != Play.Player).ToList();
        // Exactly one enemy task shows text, and every blank one has its sixth child's Image
        // enabled.
        Assert.Single(enemyTasks, t => t.transform.GetChild(0).GetComponent<TMP_Text>().text != "");
        Assert.All(enemyTasks.Where(t => t.transform.GetChild(0).GetComponent<TMP_Text>().text == ""),
            t => Assert.True(t.transform.GetChild(5).GetComponent<Image>().enabled));
        Assert.True(Play.Until(() =>
        {
            if (Play.Choosing) Play.TakeAttack();
            return Debug.logged.Count(l => l.StartsWith("Time: ")) >= 5;
        }));
        // One more frame before counting, so the log's child count is read after the latest lines
        // are added.
        Play.Frames(1);
        // After at least five "Time: " lines, the log holds exactly five entries.
        Assert.Equal(5, GameObject.Find("UI/Log").transform.childCount);
    }

    [Fact]
    public void AnEffectShowsAtItsTargetUntilItsParticlesAreDoneOrThreeSecondsPass()
    {
        Play.Battle();
        var target = Play.Enemies.allMember[0];
        var action = AttackList.getData("瞬撃").getInstance();
        var at = GameObject.Find("3D").GetComponent<Actors3D>().getActorTransform(target);
        // A particle duration of 1 second ends the effect after about 1.5 seconds. A duration of
        // 10 is cut off at about 3. Each is checked within 0.5 s before to 0.1 s after.
        foreach (var (duration, gone) in new[] { (1f, 1.5f), (10f, 3f) })
        {
            Assets.Load<GameObject>("Effect").GetComponent<ParticleSystem>().duration = duration;
            // Runs showEffect inside the engine, as Play.Run does, so the effect object exists
            // immediately afterwards.
            Engine.Invoke(() => Play.UI.showEffect((target, action)));
            var effect = GameObject.Find("Effect");
            Assert.Equal(at.x, effect.transform.position.x);
            var start = Time.time;
            Assert.True(Play.Until(() => !effect));
            Assert.InRange(Time.time - start, gone - 0.5f, gone + 0.1f);
        }
        // Sets the shared asset's duration back to 1, so later tests that use the effect see that
        // value.
        Assets.Load<GameObject>("Effect").GetComponent<ParticleSystem>().duration = 1;
    }

    [Fact]
    public void RefarsBattlePlaysItsClip()
    {
        Play.Battle();
        var source = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        // The battle's BGM source must be playing the clip named "bgm_refars".
        Assert.Equal("bgm_refars", source.clip.name);
    }
}
