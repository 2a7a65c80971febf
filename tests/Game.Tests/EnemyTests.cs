/*
 * Checks enemy behaviour by placing enemies, a Player-tagged object and inactive templates, then
 * running whole frames and watching positions, animator flags and which clones exist. Spawned
 * copies are found by their "(Clone)" name. Take renames each one it finds, so a per-frame loop
 * counts each dropped bomb once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
    FBI Agent(float speed)
    {
        // The trigger collider of radius 0.5 lets other colliders occupy the agent's space. Reach
        // 3 is bracketed by the first test, with the player at 5 units and then at 2.5.
        FBI fbi = Make("Agent", 0, 0, radius: 0.5f, trigger: true).AddComponent<FBI>();
        fbi.gameObject.AddComponent<Animator>();
        fbi.speed = speed;
        fbi.reach = 3;
        fbi.bullet = Make("Bullet", 0, 0, "Enemy", 0.1f);
        fbi.bullet.AddComponent<Bullet>();
        fbi.bullet.SetActive(false);
        return fbi;
    }

    [Fact]
    public void AgentWakesInReachWalksToThePlayerAndFiresOnceASecond()
    {
        GameObject player = Make("Player", -5, 0, "Player", 0.5f);
        FBI fbi = Agent(1);
        Run(1);
        // At 5 units, beyond reach 3, the agent neither moves nor fires during the first second.
        Assert.Equal(0, fbi.transform.position.x);
        Assert.Null(GameObject.Find("Bullet(Clone)"));

        player.transform.position = new Vector3(-2.5f, 0, 0);
        Run(0.1f);
        // Speed 1 over six frames is at most 0.1 units, so x lands between -0.1 and -0.05, toward
        // the player on the left.
        Assert.InRange(fbi.transform.position.x, -0.1f, -0.05f);
        Assert.False(fbi.anim.GetBool("Right"));
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(-1, bullet.GetComponent<Bullet>().dir);
        float x = bullet.transform.position.x;
        Run(0.2f);
        // The bullet moves 0.55 to 0.65 units in twelve frames, about 3 units per second along dir
        // -1.
        Assert.InRange(x - bullet.transform.position.x, 0.55f, 0.65f);
        Run(0.5f);
        Assert.True(bullet == null);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        // There is no bullet 0.8 s after waking and a new one at 1.1 s, which fits one shot per
        // second.
        Run(0.3f);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void AgentFacesRightAndHoldsFireWhileItsTriggerIsOccupied()
    {
        Make("Player", 2, 0);
        FBI fbi = Agent(0);
        // The crate's radius 0.3, at 0.5 units away, overlaps the agent's trigger radius 0.5, and
        // the agent holds fire until the crate is lifted away.
        GameObject crate = Make("Crate", -0.5f, 0, radius: 0.3f);
        Run(1);
        Assert.True(fbi.anim.GetBool("Right"));
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        crate.transform.position = new Vector3(0, 5, 0);
        Run(0.1f);
        Assert.Equal(1, GameObject.Find("Bullet(Clone)").GetComponent<Bullet>().dir);
    }

    [Fact]
    public void DinosDropOneBombAtTheirEndAtMostEveryTwoSeconds()
    {
        GameObject bomb = Make("Bomb");
        bomb.SetActive(false);
        Dino walker = Make("Dino", 0, 0).AddComponent<Dino>();
        Dino leftWalker = Make("Dino", 10, 0).AddComponent<Dino>();
        leftWalker.left = true;
        foreach (Dino dino in new[] { walker, leftWalker })
        {
            dino.distance = 1;
            dino.bomb = bomb;
        }
        List<float> drops = new List<float>();
        // 114 frames is 1.9 s, enough for one drop from each dino but less than the two-second
        // spacing, so exactly two drops are expected.
        for (int frame = 0; frame < 114; frame++)
        {
            Engine.Frame(1f / 60);
            drops.AddRange(Take("Bomb(Clone)").Select(b => b.transform.position.x));
        }
        Assert.Equal(2, drops.Count);
        Assert.Single(drops, x => x >= 0 && x < 0.1f);
        // The left-flagged dino, which starts at 10, drops its bomb between 10.9 and 11.
        Assert.Single(drops, x => x > 10.9f && x <= 11);
    }

    [Fact]
    public void TouchingThePlayerRemovesTheDinoAndTheSpawnerReplacesIt()
    {
        GameObject bomb = Make("Bomb");
        bomb.SetActive(false);
        DinoSpawner spawner = Make("Spawner").AddComponent<DinoSpawner>();
        spawner.newDino = Make("Dino", 0, 0, radius: 0.5f, trigger: true);
        spawner.newDino.AddComponent<Dino>().bomb = bomb;
        spawner.newDino.SetActive(false);
        spawner.spawnTime = 1;
        spawner.spawnPoint = Make("Spawn", 20, 0).transform;
        spawner.distance = 3;
        spawner.left = true;
        Dino first = Make("Dino", 0, 0, radius: 0.5f, trigger: true).AddComponent<Dino>();
        first.distance = 1;
        first.bomb = bomb;
        spawner.dino = first.gameObject;
        GameObject player = Make("Player", 5, 0, "Player", 0.5f);
        Run(0.5f);
        Assert.False(first == null);

        player.transform.position = first.transform.position;
        Run(0.1f);
        Assert.True(first == null);
        // The replacement is still absent 0.9 s after the removal and present by 1.2 s, which
        // brackets spawnTime 1.
        Run(0.8f);
        Assert.Null(GameObject.Find("Dino(Clone)"));
        Run(0.3f);
        Dino next = GameObject.Find("Dino(Clone)").GetComponent<Dino>();
        // The clone takes distance 3 and left from the spawner, and it starts within 3 units to
        // the right of the spawn point at 20.
        Assert.Equal(3, next.distance);
        Assert.True(next.left);
        Assert.InRange(next.transform.position.x, 20, 23);
    }

    [Fact]
    public void BombsArcTowardThePlayerAndHurtOnlyWithinTheirRadius()
    {
        PlayerController hero = Make("Player", 0, 0, "Player").AddComponent<PlayerController>();
        hero.anim = hero.gameObject.AddComponent<Animator>();
        hero.healthStar = hero.gameObject.AddComponent<Image>();
        GameObject cam = Make("Main Camera");
        cam.AddComponent<CamFollow>().duration = 1;
        cam.GetComponent<CamFollow>().intensity = 1;
        GameObject ghost = Make("Ghost");
        ghost.AddComponent<Ghost>();
        ghost.SetActive(false);
        List<Bomb> bombs = new List<Bomb>();
        foreach (float x in new[] { 1f, 5f })
        {
            Bomb bomb = Make("Bomb", x, 0).AddComponent<Bomb>();
            bomb.rig = bomb.gameObject.AddComponent<Rigidbody2D>();
            bomb.radius = 2;
            bomb.fuse = 1;
            bomb.ghost = ghost;
            bombs.Add(bomb);
        }
        Run(1 / 60f);
        // The bomb at x 1 launches along (-1, 2), toward the player at the origin and upward; the
        // direction is compared to three decimals.
        Assert.Equal(new Vector2(-1, 2).normalized.x, bombs[0].rig.velocity.normalized.x, 3);
        Assert.Equal(new Vector2(-1, 2).normalized.y, bombs[0].rig.velocity.normalized.y, 3);
        Run(0.9f);
        Assert.Equal(100, hero.playerhealth);

        Run(0.2f);
        // Health is 80 after the fuse, not 60, so only the bomb at x 1 had the player within its
        // radius 2. The star fill of 0.8 is 80 out of 100.
        Assert.Equal(80, hero.playerhealth);
        Assert.Equal(0.8f, hero.healthStar.fillAmount, 3);
        Assert.True(bombs[0] == null);
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        GameObject smoke = GameObject.Find("Ghost(Clone)");
        // The smoke appears at the bomb's point (1, 0, 0) and is gone 1.1 s later.
        Assert.Equal(new Vector3(1, 0, 0), smoke.transform.position);
        Run(1.1f);
        Assert.True(smoke == null);
    }

    [Fact]
    public void LaserSharkSwimsAndLasersOnlyAPlayerInRangeAndNotAbove()
    {
        PlayerController hero = Make("Player", 2, 0, "Player").AddComponent<PlayerController>();
        hero.anim = hero.gameObject.AddComponent<Animator>();
        hero.healthStar = hero.gameObject.AddComponent<Image>();
        LaserShark shark = Make("Shark").AddComponent<LaserShark>();
        shark.swimDistance = 2;
        shark.targetRange = 5;
        shark.bolt = Make("Laser");
        shark.bolt.AddComponent<Bolt>();
        shark.bolt.SetActive(false);
        Run(10 / 60f);
        // Ten frames in, one laser hit has cost 5 health, and the shark has swum 10/60, which is
        // one unit per second.
        Assert.Equal(95, hero.playerhealth);
        Assert.NotNull(GameObject.Find("Laser(Clone)"));
        Assert.Equal(10 / 60f, shark.transform.position.x, 3);

        hero.transform.position = new Vector3(2, 1, 0);
        Run(0.5f);
        hero.transform.position = new Vector3(8, 0, 0);
        Run(0.5f);
        Assert.Equal(95, hero.playerhealth);
        Run(2f);
        // At 3.17 s in total, the shark reached swimDistance 2 at 2 s and has swum back 1.17
        // units, leaving x = 1 − 10/60 ≈ 0.83. Health of 95 shows that neither the raised player
        // nor the player at x 8 was hit.
        Assert.Equal(1f - 10 / 60f, shark.transform.position.x, 2);
    }
}
