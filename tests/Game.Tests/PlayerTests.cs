/*
 * Drives a PlayerController built by Hero with simulated input and colliding objects, and checks
 * walking, jumping, grounding, damage from enemies and the Tab switch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    PlayerController Hero()
    {
        PlayerController hero = Make("Player", 0, 0, "Player", 0.5f).AddComponent<PlayerController>();
        hero.playerspeed = 2;
        hero.jumpforce = 300;
        hero.anim = hero.gameObject.AddComponent<Animator>();
        hero.playerrigidbody = hero.gameObject.AddComponent<Rigidbody2D>();
        hero.healthStar = hero.gameObject.AddComponent<Image>();
        return hero;
    }

    [Fact]
    public void WalksJumpsOnlyWhenGroundedAndLandsOnPlatforms()
    {
        PlayerController hero = Hero();
        // The platform's centre sits 0.9 below the hero and both radii are 0.5, so they overlap;
        // the grounded check after walking relies on that.
        GameObject platform = Make("Platform", 0, -0.9f, "Platform", 0.5f);
        Input.SetAxis("Horizontal", 0.5f);
        Run(0.5f);
        // Axis 0.5 at playerspeed 2 for 0.5 s gives x 0.5, and the Speed parameter reads 1,
        // matching axis times speed.
        Assert.Equal(0.5f, hero.transform.position.x, 2);
        Assert.Equal(1, hero.anim.GetFloat("Speed"));
        Assert.True(hero.grounded);

        Input.SetKey(KeyCode.Space, true);
        Run(1 / 60f);
        Assert.Equal(6, hero.playerrigidbody.velocity.y, 3);
        Assert.False(hero.grounded);
        Input.SetKey(KeyCode.Space, false);
        Input.SetKey(KeyCode.Space, true);
        Run(1 / 60f);
        // A second press of Space in the air leaves the upward velocity at 6, so no second jump is
        // added.
        Assert.Equal(6, hero.playerrigidbody.velocity.y, 3);

        platform.transform.position = hero.transform.position + Vector3.down * 0.9f;
        Run(1 / 60f);
        Assert.True(hero.grounded);
    }

    [Fact]
    public void EachEnemyTouchCostsTenAndNoHealthLeftDestroysThePlayer()
    {
        PlayerController hero = Hero();
        GameObject enemy = Make("Enemy", 5, 0, "Enemy", 0.5f);
        Run(1 / 60f);
        // Each touch keeps the enemy on the hero for six frames but costs only 10, so damage is
        // taken once per contact rather than once per frame.
        for (int touch = 1; touch <= 2; touch++)
        {
            enemy.transform.position = Vector3.zero;
            Run(0.1f);
            enemy.transform.position = new Vector3(5, 0, 0);
            Run(0.1f);
        }
        Assert.Equal(80, hero.playerhealth);
        Assert.Equal(0.8f, hero.healthStar.fillAmount, 3);

        hero.playerhealth = 10;
        enemy.transform.position = Vector3.zero;
        Run(2 / 60f);
        Assert.True(hero == null);
    }

    [Fact]
    public void TabTurnsTheScriptOffOnlyWhenGrounded()
    {
        PlayerController hero = Hero();
        Input.SetKey(KeyCode.Tab, true);
        Run(1 / 60f);
        Assert.True(hero.enabled);

        // The first press came in the air, since no platform exists, and left the script on.
        hero.grounded = true;
        Input.SetKey(KeyCode.Tab, false);
        Input.SetKey(KeyCode.Tab, true);
        Run(1 / 60f);
        Assert.False(hero.enabled);
    }
}
