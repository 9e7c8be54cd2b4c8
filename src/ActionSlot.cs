/*
 * Holds an actor's actions up to a limit of six, unless SetLimit changes it, and answers the type
 * and cost queries used when actions are chosen.
 */
using System.Collections.Generic;

public class ActionSlot
{
    private int maxSlot;

    protected List<Action> actionSlot = new List<Action>();

    public ActionSlot()
    {
        maxSlot = 6;
    }

    public void SetLimit(int number)
    {
        maxSlot = number;
    }

    /// <summary>
    /// When the slot is full the action is dropped and false is returned; lowering the limit does
    /// not trim entries already held.
    /// </summary>
    public bool addAction(Action action)
    {
        if (actionSlot.Count < maxSlot)
        {
            actionSlot.Add(action);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returning right after Remove keeps the foreach from going on over the changed list.
    /// </summary>
    public bool remAction(Action action)
    {
        foreach (var item in actionSlot)
            if (item == action)
            {
                actionSlot.Remove(action);
                return true;
            }

        return false;
    }

    public List<Action> getList(ActionType type)
    {
        var result = new List<Action>();
        foreach (var action in actionSlot)
            if (type == action.type)
                result.Add(action);

        return result;
    }

    public List<Action> getList()
    {
        // Returns the live list, not a copy, so callers that change it change the slot.
        return actionSlot;
    }

    public int getMinSp()
    {
        // Index 0 is read first, so the slot must hold at least one action; each cost includes the
        // current random extra.
        var min = actionSlot[0].cost;
        foreach (var action in actionSlot)
            if (min >= action.cost)
                min = action.cost;
        return min;
    }

    public void resetAdditionalCost()
    {
        foreach (var action in actionSlot) action.setAdditionalCost();
    }
}
