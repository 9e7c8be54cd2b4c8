/*
 * Places a textured plane for the player and one for each enemy in the 3D scene on the first
 * showActors call. On every call after that it destroys the planes of actors whose Hp is zero.
 * ActorData3D ties each actor to its plane, a per-actor material copy and the plane's position,
 * and getActorTransform returns that stored position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class Actors3D : MonoBehaviour
{
    private List<ActorData3D> enemyData3D = new List<ActorData3D>();

    [SerializeField] private GameObject MonsterPlane;
    [SerializeField] private Material MonsterMaterial;
    /// <summary>
    /// Cleared after the first showActors call, so planes are built only once and later calls work
    /// with the same actors and team order.
    /// </summary>
    private bool init = true;

    private ActorData3D playerData3D;

    private void createPlanes(Player player, Team enemies)
    {
        // プレイヤーの生成
        var planePlayer = Instantiate(MonsterPlane, new Vector3(1.2f, -0.2f, 3.4f), Quaternion.Euler(11, 0, 0));
        playerData3D = new ActorData3D(player, planePlayer, player.backimg, MonsterMaterial);

        // 敵の生成
        var eMembers = enemies.allMember;
        // There are five fixed slots indexed by team order, so enemy teams are expected to hold at
        // most five members.
        var positions = new List<Vector3>
        {
            new(-1.2f, -0.2f, 8.5f),
            new(0, -0.2f, 7),
            new(-2.3f, -0.2f, 7),
            new(1.4f, -0.2f, 8.5f),
            new(-3.7f, -0.2f, 8.5f)
        };

        for (var i = 0; i < eMembers.Count; i++)
        {
            var enemyPlane = Instantiate(MonsterPlane, positions[i], Quaternion.Euler(-11, 180, 0));

            // 画像の大きさによってスケールと位置を調整する。
            var imgSizeX = eMembers[i].img.width;
            var size = 100f;
            var positionP = enemyPlane.transform.position;
            // Wider textures get larger planes that are raised higher: a 640-wide image becomes
            // scale 200 at y 0.34, and any width other than 320, 480 or 640 uses scale 400 at y
            // 0.84.
            switch (imgSizeX)
            {
                case 320:
                    // ファイアガール例
                    size = 100f;
                    positionP.y = -0.2f;
                    break;
                case 480:
                    // くさガール例
                    size = 150f;
                    positionP.y = 0.1f;
                    break;
                case 640:
                    // みずガール例
                    size = 200f;
                    positionP.y = 0.34f;
                    break;
                default:
                    // 大食いゴン例
                    size = 400f;
                    positionP.y = 0.84f;
                    break;
            }

            enemyPlane.transform.localScale = new Vector3(size, size, size);
            enemyPlane.transform.position = positionP;

            // Built after the position change, so the stored v3 includes the adjusted height.
            enemyData3D.Add(new ActorData3D(enemies.allMember[i], enemyPlane, eMembers[i].img, MonsterMaterial));
        }
    }

    public void showActors(Player player, Team enemies)
    {
        if (init)
        {
            createPlanes(player, enemies);
            init = false;
        }

        // Runs on every call; planes are never recreated, so a defeated actor's plane stays gone.
        if (!player.isActive())
            Destroy(playerData3D.plane);

        foreach (var item in enemyData3D)
            if (!item.actor.isActive())
                Destroy(item.plane);
    }

    public Vector3 getActorTransform(Actor actor)
    {
        foreach (var item in enemyData3D)
            if (item.actor == actor)
                return item.v3;
        if (playerData3D.actor == actor)
            return playerData3D.v3;
        // An actor without a plane gets the origin.
        return Vector3.zero;
    }
}

public struct ActorData3D
{
    public Vector3 v3;

    public ActorData3D(Actor actor, GameObject plane, Texture2D img, Material material)
    {
        plane.name = actor.name;

        // A per-actor copy keeps each texture off the shared material asset.
        var playerMaterial = new Material(material);
        playerMaterial.SetTexture("_BaseMap", img);
        plane.GetComponent<Renderer>().material = playerMaterial;

        actorValue = actor;
        planeValue = plane;

        v3 = plane.transform.position;
    }

    private readonly Actor actorValue;

    public Actor actor => actorValue;

    private readonly GameObject planeValue;

    public GameObject plane => planeValue;
}
