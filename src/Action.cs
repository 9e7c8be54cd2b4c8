/*
 * Wraps one usable action built from ActionData. It copies the name, help text, costs, factor,
 * effect and ActionScript, and subclasses set the ActionType and forward exec, beforeExec and
 * OnSousai to that script. The cost a turn sees is the base cost plus a random extra that
 * setAdditionalCost rerolls.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public abstract class Action
{
    private static readonly System.Random random = new System.Random();
    private int Cost;

    protected Action(ActionData data)
    {
        name = data.name;
        help = data.help;
        targetType = data.script.targetType;
        script = data.script;
        maxAdditionalCost = data.maxAdditionalCost;
        costPenalty = data.costPenalty;
        Cost = data.cost;
        factor = data.factor;
        effect = data.Effect;
    }

    public string name { get; set; }

    public string help { get; }

    public ActionType type { get; protected set; }

    public TargetType targetType { get; protected set; }

    public int costPenalty { get; }

    public int maxAdditionalCost { get; }

    public int additionalCost { get; private set; }

    public bool Chu => script.Chu;

    public int factor { get; private set; }

    /// <summary>
    /// Base cost 4 with an additionalCost of 2 gives 6; this summed value is what SP checks and
    /// payments use.
    /// </summary>
    public int cost => additionalCost + Cost;

    public GameObject effect { get; }

    protected ActionScript script { get; }

    public void setAdditionalCost()
    {
        // The upper bound is exclusive: maxAdditionalCost 3 yields 0, 1 or 2, and 0 yields 0.
        additionalCost = random.Next(0, maxAdditionalCost);
    }

    public abstract UniTask exec(ActionArgs args);

    public abstract UniTask beforeExec(ActionArgs args);

    public abstract UniTask OnSousai(ActionArgs args);
}
