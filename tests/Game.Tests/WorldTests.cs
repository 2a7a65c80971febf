/*
 * Exercises camera follow and shake, the security camera with its sensor, the fan, moving parts,
 * the door and lightning, each against hand-built objects and whole frames. Several checks bracket
 * a timed event between two frame counts. Positions that drift by float steps are compared as
 * two-decimal strings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void CameraFollowsItsPlayerFromTheFirstFrameAndShakesWithinIntensityThenReturnsToIt()
    {
        Make("Player", 3, 4);
        CamFollow cam = Make("Main Camera").AddComponent<CamFollow>();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.player = GameObject.Find("Player");
        cam.intensity = 2;
        cam.duration = 0.5f;
        Run(1 / 60f);
        // One frame moves the camera onto the player's x and y while it keeps its own z of -10.
        Assert.Equal(new Vector3(3, 4, -10), cam.transform.position);

        cam.CameraShake();
        bool shaken = false;
        // These 25 frames stay inside the 30-frame duration of 0.5 s. Every offset must stay
        // within 0.2 on each axis, and at least one must be nonzero.
        for (int frame = 0; frame < 25; frame++)
        {
            Engine.Frame(1f / 60);
            Vector3 offset = cam.transform.position - new Vector3(3, 4, -10);
            Assert.InRange(offset.x, -0.2f, 0.2f);
            Assert.InRange(offset.y, -0.2f, 0.2f);
            shaken |= offset.magnitude > 0;
        }
        Assert.True(shaken);
        // Six more frames pass the end of the duration, and the camera sits exactly on the player
        // again.
        Run(0.1f);
        Assert.Equal(new Vector3(3, 4, -10), cam.transform.position);
    }

    [Fact]
    public void SecurityCameraSweepsUntilThePlayerTripsItsSensorThenSpawnsEnemiesOnce()
    {
        SecurityCamera cam = Make("Security Camera").AddComponent<SecurityCamera>();
        cam.searchAngle = 90;
        cam.searchSpeed = 90;
        cam.enemySpawn = 3;
        cam.enemy = Make("Guard");
        cam.enemy.SetActive(false);
        cam.spawnPoint = Make("Spawn", 10, 0).transform;
        Make("Sensor", 0, -5, radius: 2, trigger: true).AddComponent<Sensor>().securityCam = cam;
        GameObject player = Make("Player", 20, 0, "Player", 0.5f);
        float least = 0, most = 0;
        for (int frame = 0; frame < 120; frame++)
        {
            Engine.Frame(1f / 60);
            // 2·atan2(z, w) of the rotation quaternion gives the angle about the z axis in
            // degrees. Least and most start at 0, so the sweep has to reach both sides.
            float angle = 2 * Mathf.Atan2(cam.transform.rotation.z, cam.transform.rotation.w) * Mathf.Rad2Deg;
            least = System.Math.Min(least, angle);
            most = System.Math.Max(most, angle);
        }
        Assert.InRange(least, -45.1f, -43.4f);
        Assert.InRange(most, 43.4f, 45.1f);

        player.transform.position = new Vector3(0, -5, 0);
        Run(1 / 60f);
        Quaternion stopped = cam.transform.rotation;
        Run(0.5f);
        Assert.Equal(stopped, cam.transform.rotation);
        // Three guards (enemySpawn 3) appear at x 10, 9 and 8, one unit further left each time
        // from the spawn point.
        Assert.Equal(new[] { 10f, 9f, 8f }, Take("Guard(Clone)").ConvertAll(g => g.transform.position.x));

        player.transform.position = new Vector3(20, 0, 0);
        Run(0.1f);
        player.transform.position = new Vector3(0, -5, 0);
        Run(0.1f);
        // Leaving the sensor and tripping it again spawns no more guards.
        Assert.Empty(Take("Guard(Clone)"));
    }

    [Fact]
    public void FanSpinsAndPushesOnlyThePlayerLeftHarderCloserIn()
    {
        Fan fan = Make("Fan", 0, 0, radius: 3, trigger: true).AddComponent<Fan>();
        Rigidbody2D crate = Make("Crate", -2, 0, radius: 0.5f).AddComponent<Rigidbody2D>();
        Rigidbody2D body = Make("Player", 6, 0, "Player", 0.5f).AddComponent<Rigidbody2D>();
        Run(3 / 60f);
        Assert.Equal(Vector2.zero, crate.velocity);
        Assert.NotEqual(Quaternion.identity, fan.transform.rotation);

        crate.transform.position = new Vector3(0, 10, 0);
        body.transform.position = new Vector3(2, 0, 0);
        Run(2 / 60f);
        // The expected values read as 5 divided by the distance, times 0.02: −0.05 at x 2, then a
        // further −0.1 at x 1, −0.15 in all, checked to four decimals.
        Assert.Equal(-5f / 2 * 0.02f, body.velocity.x, 4);
        body.transform.position = new Vector3(1, 0, 0);
        Run(1 / 60f);
        Assert.Equal(-5f / 2 * 0.02f - 5f * 0.02f, body.velocity.x, 4);
    }

    [Fact]
    public void MovingPartsPingPongAcrossTheirDistance()
    {
        MovingPlatform platform = Make("Platform", 0, 1).AddComponent<MovingPlatform>();
        PlatformLift lift = Make("Lift", 5, 0).AddComponent<PlatformLift>();
        BossFloat boss = Make("Boss", 9, 0).AddComponent<BossFloat>();
        platform.distance = lift.distance = boss.distance = 2;
        Run(1.5f);
        // At 1.5 s the platform has moved 1.5 along x, the lift 1 up along y and the boss 1.5 up
        // along y.
        Assert.Equal("(1.50, 1.00, 0.00)", platform.transform.position.ToString());
        Assert.Equal("(5.00, 1.00, 0.00)", lift.transform.position.ToString());
        Assert.Equal("(9.00, 1.50, 0.00)", boss.transform.position.ToString());
        Run(1.5f);
        // By 3 s the platform and the boss have turned at distance 2 and come back to 1, while the
        // lift has risen to 2.
        Assert.Equal("(1.00, 1.00, 0.00)", platform.transform.position.ToString());
        Assert.Equal("(5.00, 2.00, 0.00)", lift.transform.position.ToString());
        Assert.Equal("(9.00, 1.00, 0.00)", boss.transform.position.ToString());
    }

    [Fact]
    public void DoorFadesAndLoadsTheNextLevelOnlyForThePlayer()
    {
        Door door = Make("Door", 0, 0, radius: 1, trigger: true).AddComponent<Door>();
        door.fade = Make("Fade").AddComponent<Image>();
        door.fadeSpeed = 0.25f;
        door.nextlevelIndex = 2;
        Make("Crate", 0.5f, 0, radius: 0.5f);
        // A crate overlapping the door's trigger leaves both the fade and the scene untouched.
        Run(0.2f);
        Assert.Equal(1, door.fade.color.r);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Make("Player", 0.5f, 0, "Player", 0.5f);
        Run(0.1f);
        Assert.Equal(0, door.fade.color.r);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EachLightningBoltSeedsItsOwnMaterialAndLeavesTheSharedOneAlone()
    {
        Material shared = new Material();
        Renderer[] bolts = new Renderer[2];
        for (int i = 0; i < 2; i++)
        {
            bolts[i] = Make("Lightning").AddComponent<SpriteRenderer>();
            bolts[i].sharedMaterial = shared;
            bolts[i].gameObject.AddComponent<LightningBolt>();
        }
        Run(1 / 60f);
        // Each bolt ends up with a material distinct from the shared one and from the other
        // bolt's, carrying a seed in [0.001, 1000]. The shared material keeps a seed of 0.
        Assert.NotSame(shared, bolts[0].material);
        Assert.NotSame(bolts[0].material, bolts[1].material);
        Assert.NotEqual(bolts[0].material.GetFloat("_StartSeed"), bolts[1].material.GetFloat("_StartSeed"));
        Assert.InRange(bolts[0].material.GetFloat("_StartSeed"), 0.001f, 1000);
        Assert.Equal(0, shared.GetFloat("_StartSeed"));
    }
}
