using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for a short walk: a hero, a moving platform, an agent and a door, put
/// together as a scene would hold them and run frame by frame on the stand-in engine.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every placed object gets a circle collider. The trigger flag decides whether its contacts
    /// arrive as trigger messages or as collision messages.
    /// </summary>
    static GameObject Place(string name, float x, float y, string tag, float radius, bool trigger)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        CircleCollider2D col = o.AddComponent<CircleCollider2D>();
        col.radius = radius;
        col.isTrigger = trigger;
        return o;
    }

    public static void Main()
    {
        GameObject player = Place("Player", 0, 0, "Player", 0.5f, false);
        PlayerController hero = player.AddComponent<PlayerController>();
        hero.playerspeed = 2;
        hero.jumpforce = 300;
        hero.anim = player.AddComponent<Animator>();
        hero.playerrigidbody = player.AddComponent<Rigidbody2D>();
        hero.healthStar = new GameObject("Health Star").AddComponent<Image>();

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CamFollow>().player = player;

        Place("Platform", 0, -0.9f, "Platform", 0.5f, false).AddComponent<MovingPlatform>().distance = 3;

        GameObject bullet = Place("Bullet", 0, 0, "Enemy", 0.1f, false);
        bullet.AddComponent<Bullet>();
        // Inactive, so the engine sends the bullet no messages and finds no contacts for it.
        bullet.SetActive(false);
        // The agent's collider is a trigger, so its overlap with the player produces
        // OnTriggerEnter2D and OnTriggerStay2D messages, not collision messages.
        GameObject agent = Place("Agent", 8, 0, "Untagged", 0.5f, true);
        agent.AddComponent<Animator>();
        FBI fbi = agent.AddComponent<FBI>();
        fbi.bullet = bullet;
        fbi.speed = 0.5f;
        fbi.reach = 4;

        Door door = Place("Door", 14, 0, "Untagged", 1, true).AddComponent<Door>();
        door.fade = new GameObject("Fade").AddComponent<Image>();
        door.fadeSpeed = 0.02f;
        door.nextlevelIndex = 2;

        Input.SetAxis("Horizontal", 1);
        bool grounded = false;
        // 20 * 60 frames of 1/60 s each make 20 s of game time.
        for (int frame = 1; frame <= 20 * 60; frame++)
        {
            Engine.Frame(1f / 60);
            // The loop stops as soon as something loads another scene, or once the hero counts as
            // null after being destroyed.
            if (SceneManager.GetActiveScene().buildIndex != 0 || hero == null)
                break;
            // A line every half second, and one when the player lands or jumps.
            if (frame % 30 == 0 || hero.grounded != grounded)
                System.Console.WriteLine($"{Time.time:F2} s: player at {player.transform.position}, health {hero.playerhealth}, grounded {hero.grounded}, scene {SceneManager.GetActiveScene().buildIndex}");
            grounded = hero.grounded;
            // Space is never released here. So GetKeyDown sees it only in the frame after the
            // player first lands, and GetKey stays true from then on.
            if (grounded && !Input.GetKey(KeyCode.Space))
                Input.SetKey(KeyCode.Space, true);
        }
        int scene = SceneManager.GetActiveScene().buildIndex;
        // The scene check comes first, because loading a scene also destroys the hero.
        System.Console.WriteLine(scene != 0 ? $"{Time.time:F2} s: the door loaded scene {scene}" : hero == null ? $"{Time.time:F2} s: the player was destroyed" : "20 s passed");
    }
}
