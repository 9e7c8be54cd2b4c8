/*
 * Models a battle participant with base status, battle status, and skill and item slots, and
 * resolves damage and healing. damage fills any unset inputs from the task's user, this target and
 * the action. It then rolls a critical and applies the element rate. The number passes through the
 * user's state hooks and then the target's, and is finally subtracted from Hp. The single helpers
 * add the UI display on top.
 */
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class Actor
{
    public ActorStatus status;
    public BattleStatus battleStatus;
    public string name;

    public int lv;

    public ActionSlot skills;

    public ActionSlot items;

    public Texture2D img;

    public ElementType element;

    public Texture2D icon;

    protected Actor()
    {
        skills = new ActionSlot();
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();
    }

    /// <summary>
    /// Active means Hp above zero; BattleStatus clamps Hp so it never drops below zero.
    /// </summary>
    public bool isActive()
    {
        return battleStatus.Hp > 0;
    }

    public async UniTask singleDamage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0,
        ElementType Element = ElementType.Nomal)
    {
        var dealt = await damage(task, ui, Atk, Dfn, Size, Factor, Element);
        await ui.damage((this, dealt));
    }

    public async UniTask singleHeal(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0,
        ElementType Element = ElementType.Nomal)
    {
        // damage has already subtracted the amount, so Hp is rebuilt from the value saved here: Hp
        // 50 and a heal of 20 gives 70, clamped to MaxHp.
        var hp = battleStatus.Hp;
        var heal = await damage(task, ui, Atk, Dfn, Size, Factor, Element);
        battleStatus.Hp = hp + heal;
        await ui.heal((this, heal));
    }

    public async UniTask<int> damage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0,
        ElementType Element = ElementType.Nomal)
    {
        // A zero argument means the default is used: Attack reads the physical stats, Magic reads
        // the magical ones, and other types keep whatever was passed.
        if (task.action.type == ActionType.Attack)
        {
            if (Atk == 0)
                Atk = task.user.battleStatus.Atk;
            if (Dfn == 0)
                Dfn = battleStatus.Dfn;
        }

        if (task.action.type == ActionType.Magic)
        {
            if (Atk == 0)
                Atk = task.user.battleStatus.Matk;
            if (Dfn == 0)
                Dfn = battleStatus.Mdfn;
        }

        if (Size == 0)
            Size = task.user.status.Size;
        if (Factor == 0)
            Factor = task.action.factor;
        if (Element == ElementType.Nomal)
            Element = task.element;

        var damage = Calc.calcDamage(Atk, Dfn, Size, Factor);
        var elementRate = Calc.calcElement(Element, element);
        var critical = 100;
        var rand = new System.Random();
        // rand.Next(100)がSatを下回るとき、会心の一撃!
        if (rand.Next(100) < task.user.battleStatus.Sat)
        {
            Debug.Log(">>>会心の一撃！<<<");
            // A critical of 100 doubles the value, so 126 becomes 252; with the default Sat of 5
            // this happens on about 5 of 100 rolls.
            damage += damage * critical / 100;
        }

        // The value is truncated after the element rate is applied: 252 at 1.5 gives 378.
        var result = (int)(damage * elementRate);
        // Hooks run over array copies so that a state may add or remove states; each hook receives
        // the previous hook's result.
        foreach (var ownerState in task.user.battleStatus.states.ToArray())
            result = await ownerState.OnDealDamage(ownerState, task.user, task, ui, result);

        foreach (var targetState in battleStatus.states.ToArray())
            result = await targetState.OnReciveDamage(targetState, this, task, ui, result);
        battleStatus.Hp -= result;

        return result;
    }
}

public class ActorStatus
{
    protected int hp;
    protected int sp;
    protected int atk;
    protected int dfn;
    protected int matk;
    protected int mdfn;
    protected int size;

    public virtual int Size
    {
        get => size;
        set => size = value;
    }

    public virtual int Hp
    {
        get => hp;
        set => hp = value;
    }

    public virtual int Sp
    {
        get => sp;
        set => sp = value;
    }

    public virtual int Atk
    {
        get => atk;
        set => atk = value;
    }

    public virtual int Dfn
    {
        get => dfn;
        set => dfn = value;
    }

    public virtual int Matk
    {
        get => matk;
        set => matk = value;
    }

    public virtual int Mdfn
    {
        get => mdfn;
        set => mdfn = value;
    }
}
