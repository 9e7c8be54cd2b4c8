/*
 * Checks items on the battle scene that BattleHarness sets up: that they can be reached and taken
 * through the menu, that a random item only uses what its user still holds, and that the item
 * slot's buttons follow the list. Two tests change the player's item list before acting, so each
 * of them starts from a fresh battle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : BattleHarness
{
    [Fact]
    public void TheCharactersItemsShowInTheItemCategoryAndOneCanBeTaken()
    {
        // Two presses down from the first command reach the category whose name is "アイテム".
        Play.Press(KeyCode.DownArrow);
        Play.Press(KeyCode.DownArrow);
        Assert.Equal("アイテム", Play.Selected.name);
        Play.Press(KeyCode.Return);
        Assert.Contains("Item/Button0/Text: モードシュラッグ", Play.Screen);
        Assert.Contains("Item/Button1/Text: スパイダーネット", Play.Screen);
        Play.Press(KeyCode.Return);
        Assert.True(Play.Until(() => Play.Logged("リファルス 15: モードシュラッグ")));
        // Single fails unless the timeline UI shows exactly one task belonging to the player, and
        // that task must be the item just taken.
        var task = Play.UI.GetComponentsInChildren<UITask>().Select(t => t.getTask()).Single(t => t.user == player);
        Assert.Equal(ActionType.Item, task.action.type);
    }

    [Fact]
    public void RandomItemRunsOneOfItsUsersItemsAgainstTheTasksTarget()
    {
        // With "スパイダーネット" gone, the random item can only pick the other item, which deals a fixed
        // 40.
        player.items.remAction(player.items.getList().Single(i => i.name == "スパイダーネット"));
        Assert.Equal(40, Taken(enemy, () => Exec(Add("ランダムアイテム", player, enemy, 10))));
        Assert.True(Play.Logged("固定ダメージをくらぇぇぇ！"));
        // Once the list is empty, the random item deals nothing.
        player.items.remAction(player.items.getList().Single());
        Assert.Equal(0, Taken(enemy, () => Exec(Add("ランダムアイテム", player, enemy, 8))));
    }

    [Fact]
    public void AnItemGoneFromTheListLeavesNoButtonToTake()
    {
        var slot = GameObject.Find("UI/SelectAction/Item").GetComponent<UIActionSlot>();
        // Removes the second item, then rebuilds the slot's options so that button 1 has nothing
        // behind it. It must be both disabled and blank.
        player.items.remAction(player.items.getList()[1]);
        slot.setOptions(player.items.getList(ActionType.Item), player.battleStatus.Sp);
        Assert.False(slot.command[1].interactable);
        Assert.Equal("", slot.command[1].GetComponentInChildren<TMPro.TMP_Text>().text);
    }
}
