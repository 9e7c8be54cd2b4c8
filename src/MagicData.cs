/*
 * Magic action asset; each getInstance call first rolls a random SubMagic from SubMagicList and
 * stores it on the asset, then builds the Magic.
 */
using System;

using UnityEngine;

[CreateAssetMenu(menuName = "Action/Magic")]
public class MagicData : ActionData{
    public SubMagic subMagic {get; private set;}
    public override ActionScript script { get { return getScript<MagicScript>(className); } }

    public override Action getInstance(){
        SubMagicData data = SubMagicList.getRandom();
        subMagic = (SubMagic)data.getInstance();
        return new Magic(this);
    }
}
