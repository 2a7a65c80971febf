/*
 * Tests a boss fight assembled in code. The hero stands at (10, 0), and four corner transforms box
 * in x 9.8 to 10.2 from y 5 to 15. Three trigger weak points sit far to the left, each with a
 * float script, renderer and frozen body. The first test touches weak points in and out of order.
 * It checks the stage counter, the weak points' defeated state, the health bar's shrinking scale,
 * and the fade and scene load at the end. The other two tests set the stage directly and measure
 * how much health the hero loses over set spans of time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossTests : SceneTest
{
    PlayerController hero;
    /// <summary>
    /// Indexed by id, the same value written into each part's id field.
    /// </summary>
    BossHealth[] parts = new BossHealth[3];

    // The hero stands at (10, 0): in the beam's sweep from (0, 10) or the scar, and under both
    // thunder columns. The weak points float far to the left, out of every beam.
    Boss Build()
    {
        hero = Make("Player", 10, 0, "Player", 0.5f).AddComponent<PlayerController>();
        hero.anim = hero.gameObject.AddComponent<Animator>();
        hero.healthStar = hero.gameObject.AddComponent<Image>();
        Boss boss = Make("Boss").AddComponent<Boss>();
        boss.healthBar = Make("Health Bar").AddComponent<Image>();
        boss.beamOrigin = Make("Beam Origin", 0, 10).transform;
        boss.scarPos = Make("Scar", -1, 8).transform;
        boss.raycastPos = Make("Aim").transform;
        boss.targetPos = Make("Target").transform;
        boss.topLeft = Make("Top Left", 9.8f, 15).transform;
        boss.topRight = Make("Top Right", 10.2f, 15).transform;
        boss.bottomLeft = Make("Bottom Left", 9.8f, 5).transform;
        boss.bottomRight = Make("Bottom Right", 10.2f, 5).transform;
        boss.bolt = Make("Bolt");
        boss.bolt.AddComponent<Bolt>();
        boss.bolt.SetActive(false);
        boss.fade = Make("Fade").AddComponent<Image>();
        boss.fadeSpeed = 0.5f;
        boss.nextlevelIndex = 5;
        for (int id = 0; id < 3; id++)
        {
            // Placed at x -10, -13 and -16 for ids 0, 1 and 2, with trigger colliders so touching
            // one sends trigger messages.
            parts[id] = Make("Weak Point", -10 - 3 * id, 0, radius: 0.5f, trigger: true).AddComponent<BossHealth>();
            parts[id].boss = boss;
            parts[id].id = id;
            parts[id].bossFloat = parts[id].gameObject.AddComponent<BossFloat>();
            parts[id].bossFloat.distance = 1;
            parts[id].rend = parts[id].gameObject.AddComponent<SpriteRenderer>();
            parts[id].deadFace = new Sprite();
            parts[id].rig = parts[id].gameObject.AddComponent<Rigidbody2D>();
            // Frozen until defeated; the first test expects None once a weak point is beaten.
            parts[id].rig.constraints = RigidbodyConstraints2D.FreezeAll;
        }
        // One frame, so every script made above receives Start before a test begins.
        Run(1 / 60f);
        return boss;
    }

    /// <summary>
    /// One frame on the weak point starts a contact, since the distance 0 is below the radius sum.
    /// One frame back at (10, 0) ends it, so the next Touch of the same part is a fresh enter.
    /// </summary>
    void Touch(int id)
    {
        hero.transform.position = parts[id].transform.position;
        Run(1 / 60f);
        hero.transform.position = new Vector3(10, 0, 0);
        Run(1 / 60f);
    }

    [Fact]
    public void WeakPointsAdvanceTheStagesFromTheBeamToTheFade()
    {
        Boss boss = Build();
        for (int frame = 0; frame < 60; frame++)
        {
            float health = hero.playerhealth;
            Engine.Frame(1f / 60);
            // Each frame costs either nothing or exactly 5 health.
            Assert.Contains(health - hero.playerhealth, new[] { 0f, 5f });
        }
        // Over 60 frames, 75 to 95 means between one and five hits of 5.
        Assert.InRange(hero.playerhealth, 75, 95);
        Assert.NotNull(GameObject.Find("Bolt(Clone)"));
        hero.playerhealth = 1000;

        // Touching weak point 1 before weak point 0 must leave the stage and its frozen body
        // unchanged.
        Touch(1);
        Assert.Equal(0, boss.stage);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, parts[1].rig.constraints);
        Touch(0);
        Assert.Equal(1, boss.stage);
        Assert.Same(parts[0].deadFace, parts[0].rend.sprite);
        Assert.False(parts[0].bossFloat.enabled);
        Assert.Equal(RigidbodyConstraints2D.None, parts[0].rig.constraints);
        // One of three weak points beaten leaves the bar at 2/3 of its width.
        Assert.Equal(2f / 3, boss.healthBar.transform.localScale.x, 3);

        Touch(1);
        Assert.Equal(2, boss.stage);
        Assert.Equal(1f / 3, boss.healthBar.transform.localScale.x, 3);
        Touch(2);
        Assert.Equal(Vector3.zero, boss.healthBar.transform.localScale);
        Run(0.1f);
        // 5 is the nextlevelIndex set in Build.
        Assert.Equal(0, boss.fade.color.r);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ThunderColumnsCostOneAFrameEachOnTwoAndAHalfSecondsInSevenAndAHalf()
    {
        Boss boss = Build();
        // The stage is set directly, skipping the weak points.
        boss.stage = 1;
        hero.playerhealth = 1000;
        Run(2.6f);
        // 300 is two columns at one point a frame for 150 frames. The second, longer run must cost
        // about the same.
        Assert.InRange(1000 - hero.playerhealth, 296, 304);
        float before = hero.playerhealth;
        Run(7.5f);
        Assert.InRange(before - hero.playerhealth, 296, 304);
    }

    [Fact]
    public void StageTwoBeamsFromTheScarAndThunders()
    {
        Boss boss = Build();
        boss.stage = 2;
        hero.playerhealth = 1000;
        Run(1);
        // In stage 2 the beam origin has moved onto the scar.
        Assert.Equal(boss.scarPos.position, boss.beamOrigin.position);
        Assert.InRange(1000 - hero.playerhealth, 10, 150);
        Run(6.6f);
        Assert.InRange(1000 - hero.playerhealth, 300, 1000);
    }
}
