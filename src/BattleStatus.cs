/*
 * Battle-time stats derived from an ActorStatus. reset scales the base values into current and
 * maximum HP and SP, and the Hp and Sp setters clamp between 0 and those maxima. It also holds the
 * actor's states, the critical rate Sat and the cost penalty carried from one action to the next.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStatus : ActorStatus
{
    private int maxHp;
    private int maxSp;
    public List<State> states = new List<State>();

    private int sat = 5;

    private float reciveDamageRateValue = 1.0f;
    private float dealDamageRateValue = 1.0f;

    public float reciveDamageRate
    {
        get => reciveDamageRateValue;
        set => reciveDamageRateValue = Mathf.Max(value, 0.0f);
    }

    public float dealDamageRate
    {
        get => dealDamageRateValue;
        set => dealDamageRateValue = Mathf.Max(value, 0.0f);
    }

    public int costPenalty { get; set; }

    public int Sat
    {
        get => sat;
        set => sat = value;
    }

    public void AddState(State state)
    {
        states.Add(state);
    }

    public void RemState(State state)
    {
        states.Remove(state);
    }

    public void reset(ActorStatus status)
    {
        // With Hp 20 and Size 5: (60 + 10) * 5 / 5 = 70.
        hp = (int)(((status.Hp * 3) + 10) * status.Size / 5f); //体力補正

        size = status.Size;

        // Sp 100 becomes 100 / 20 + 10 = 15.
        sp = status.Sp / 20 + 10;

        atk = status.Atk + 5;

        dfn = status.Dfn + 5;

        matk = status.Matk + 5;

        mdfn = status.Mdfn + 5;

        // The maxima are set last from the fresh values; reset writes the fields directly,
        // bypassing the clamping setters.
        maxHp = hp;
        maxSp = sp;
    }

    public int MaxHp => maxHp;

    public int MaxSp => maxSp;

    public override int Hp
    {
        get => hp;
        set => hp = Mathf.Clamp(value, 0, MaxHp);
    }

    public override int Sp
    {
        get => sp;
        set => sp = Mathf.Clamp(value, 0, MaxSp);
    }

    public void resetHp()
    {
        hp = MaxHp;
    }

    public void resetSp()
    {
        sp = MaxSp;
    }
}
