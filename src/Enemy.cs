/// <summary>
/// Builds an enemy from MonsterParam. Each skill is instantiated and given its custom name, and
/// base stats, images, comType and base experience are copied. reset then derives battle stats; it
/// runs last because it reads the status filled just before it. comType selects the COM pattern.
/// </summary>
public class Enemy : Actor
{
    public int comType;
    private int baseExp;

    public Enemy(MonsterParam param)
    {
        skills = new ActionSlot();
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();

        name = param.name;

        foreach (var skill in param.skills)
        {
            var action = skill.data.getInstance();
            action.name = skill.customName;
            skills.addAction(action);
        }

        status.Atk = param.atk;
        status.Dfn = param.dfn;
        status.Mdfn = param.mdfn;
        status.Matk = param.matk;
        status.Sp = param.sp;
        status.Hp = param.hp;
        status.Size = param.size;
        icon = param.image;
        img = param.image;
        comType = param.comType;
        BaseExp = param.baseExp;

        battleStatus.reset(status);
    }

    public int BaseExp
    {
        get => baseExp;
        set => baseExp = value;
    }
}
