/*
 * Spawns an action's effect prefab, keeps it for three seconds, then destroys it. Only the first
 * list entry is used, and an empty list throws on index 0. The spawn point depends on the action's
 * target type: the user's position for single-enemy and self actions, a fixed point for all-enemy
 * actions, and both for all-friend actions. A target type with no case spawns nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;

public class showEffect : MonoBehaviour
{
    private Actors3D Actors3D;
    public void Start()
    {
            this.Actors3D = GameObject.Find("3D").GetComponent<Actors3D>();
    }
    
    public async UniTask ActiveEffect(List<(Actor user, Action action)> list)
    {
        
        await ActivateEffect(list);
        // Logged only after the three-second wait, because the inner call is awaited.
        Debug.Log("EffectGo");
    }
    private async UniTask ActivateEffect(List<(Actor user, Action action)> list)
    {
        GameObject Effect = list[0].action.effect;
        switch (list[0].action.targetType)
        {
            case TargetType.Enemy:
                // Single-enemy effects appear at the user's position, since the list carries no
                // target actor.
                Vector3 CurrentPosEnemy = Actors3D.getActorTransform(list[0].user);
                GameObject EffectEnemy = Instantiate(Effect,CurrentPosEnemy,Quaternion.identity);
                await UniTask.Delay(3000);
                Destroy(EffectEnemy);
                break;
            case TargetType.AllEnemies:
                // Fixed world point, independent of any actor's position.
                Vector3 CurrentPosAllEnemy = new Vector3(-0.5f,0.2f,7);
                GameObject EffectAllEnemy = Instantiate(Effect,CurrentPosAllEnemy,Quaternion.identity);
                await UniTask.Delay(3000);
                Destroy(EffectAllEnemy);
                break;
            case TargetType.Self:
                Vector3 CurrentPosSelf = Actors3D.getActorTransform(list[0].user);
                GameObject EffectSelf = Instantiate(Effect,CurrentPosSelf,Quaternion.identity);
                await UniTask.Delay(3000);
                Destroy(EffectSelf);
                break;
            case TargetType.AllFriends:
                Vector3 CurrentPosAllFriend = Actors3D.getActorTransform(list[0].user);
                // A second copy appears at this fixed world point, in addition to the one at the
                // user.
                Vector3 CurrentPosCenter = new Vector3(1,1,1);
                GameObject EffectForMe = Instantiate(Effect,CurrentPosAllFriend,Quaternion.identity);
                GameObject EffectAll = Instantiate(Effect,CurrentPosCenter,Quaternion.identity);
                await UniTask.Delay(3000);
                Destroy(EffectForMe);
                Destroy(EffectAll);
                break;
        }
        
    }
}
