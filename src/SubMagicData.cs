using UnityEngine;

/// <summary>
/// ActionData variant whose instances are SubMagic actions and whose script must be a
/// SubMagicScript.
/// </summary>
[CreateAssetMenu(menuName = "Action/SubMagic")]
public class SubMagicData : ActionData
{
    public override Action getInstance()
    {
        return new SubMagic(this);
    }

    public override ActionScript script
    {
        get
        {
            // Resolves className through the inherited getScript, with SubMagicScript as the
            // required type.
            return getScript<SubMagicScript>(className);
        }
    }
}
