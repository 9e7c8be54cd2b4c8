/*
 * Builds the player from PlayerParam: skills keep their instance names, each item becomes an Item
 * action, and base stats are copied before reset derives battle stats.
 */
using UnityEngine;

public class Player : Actor
{
    public Texture2D backimg;
    private int exp;

    public Player(PlayerParam param)
    {
        skills = new ActionSlot();
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();

        name = param.name;

        foreach (var skill in param.skills)
        {
            var action = skill.data.getInstance();
            skills.addAction(action);
        }

        foreach (var item in param.items)
        {
            items.addAction(new Item(item.Item));
        }

        status.Atk = param.atk;
        status.Dfn = param.dfn;
        status.Mdfn = param.mdfn;
        status.Matk = param.matk;
        status.Sp = param.sp;
        status.Hp = param.hp;
        // Size is fixed at 5, so in BattleStatus.reset the player's HP works out to exactly Hp * 3
        // + 10.
        status.Size = 5;
        icon = param.image;
        img = param.image;
        backimg = param.backImage;

        battleStatus.reset(status);
    }

    public int Exp
    {
        get => exp;
        set => exp = value;
    }
}
