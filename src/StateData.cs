/*
 * Inspector asset that pairs a help text with a class name and turns that name into a new
 * StateScript instance when script is read.
 */
using UnityEngine;
using System;

[CreateAssetMenu(menuName = "State")]
[System.Serializable]
public class StateData : ScriptableObject
{
    [SerializeField]
    string Help;
    public string help { get { return Help; } }

    [SerializeField] protected string className; //インスペクターに表示

    public StateScript script
    {
        get
        {
            // Every read creates a new instance, so the counters and stored amounts in a state
            // script start fresh each time.
            return getScript<StateScript>(className);
        }
    }

    protected T getScript<T>(string _className) where T : StateScript
    {
        Debug.Log(_className);
        // IsSubclassOf is false for T itself, so className must name a strict subclass; otherwise
        // an Exception naming this asset is thrown.
        if (Type.GetType(_className).IsSubclassOf(typeof(T)))
        {//派生クラスかどうかを判定
            // StateScript types are created through ScriptableObject.CreateInstance, not with new.
            return (T)ScriptableObject.CreateInstance(Type.GetType(_className));
        }
        throw new Exception("スクリプトの種類が違います(" + name + ")");
    }
}
