/*
 * Serialized action assets carrying cost, penalty, factor, help text and an effect prefab; each
 * concrete asset builds a runtime Action and resolves its script from the type name in className.
 */
using System;

using UnityEngine;

public abstract class ActionData : ScriptableObject{
    [SerializeField]
    public bool randomSelect = false;
    [SerializeField]
    private int Cost;
    [SerializeField]
    private int MaxAdditionalCost;
    [SerializeField]
    private int CostPenalty;

    [SerializeField]
    private int Factor;

    [SerializeField]
    private string Help;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    protected string className;
    public int cost { get { return Cost; } }
    public int maxAdditionalCost { get { return MaxAdditionalCost; } }
    public int costPenalty { get { return CostPenalty; } }
    public int factor { get { return Factor; } }
    public string help { get { return Help;} }
    public GameObject Effect { get { return effect; } }
    public abstract ActionScript script { get; }
    public abstract Action getInstance();
    /// <summary>
    /// Creates a ScriptableObject of the type named by _className only when that type derives from
    /// T, and otherwise throws with this asset's name. A new instance is made on each call, so each
    /// read of script returns a different object.
    /// </summary>
    protected T getScript<T>(string _className) where T : ActionScript {
        Debug.Log(Help + _className);
        if(Type.GetType(_className).IsSubclassOf(typeof(T))) {
            return (T)ScriptableObject.CreateInstance(Type.GetType(_className));
        }else{
            throw new Exception("スクリプトの種類が違います(" + this.name + ")");
        }
    }
}

[CreateAssetMenu(menuName = "Action/Attack")]
public class AttackData : ActionData {
    public override ActionScript script { get { return getScript<AttackScript>(className); } }

    public override Action getInstance(){
        return new Attack(this);
    }
}
