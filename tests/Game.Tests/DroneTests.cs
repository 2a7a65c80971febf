/*
 * Puts a hero and a drone in a scene, drives them with simulated keys, axes and mouse position,
 * and checks control handover, flight, the beam with its energy bar, and the distance leash. Build
 * wires every field the drone reads and keeps the hero in a field the tests read later. Press
 * holds a key for exactly one frame, so a toggle such as Tab fires once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DroneTests : SceneTest
{
    PlayerController hero;

    // The hero stands grounded at the origin; the drone flies on layer 1 and its beam hits layer 2.
    Drone Build()
    {
        hero = Make("Player", 0, 0, "Player", 0.5f).AddComponent<PlayerController>();
        hero.anim = hero.gameObject.AddComponent<Animator>();
        hero.grounded = true;
        GameObject cam = Make("Main Camera", 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        Drone drone = Make("Drone", 0, 1).AddComponent<Drone>();
        drone.gameObject.layer = 1;
        drone.droneSpeed = 6;
        drone.energyTotal = 10;
        drone.energyDrain = 6;
        drone.player = hero.gameObject;
        drone.crosshair = Make("Crosshair");
        drone.droneBeamMask = 1 << 2;
        drone.bolt = Make("Bolt");
        drone.bolt.SetActive(false);
        drone.boltBar = Make("Bar").AddComponent<Image>();
        drone.boltBarHolder = Make("Bar Holder").AddComponent<Image>();
        drone.smoke = drone.gameObject.AddComponent<ParticleSystem>();
        drone.camFollow = cam.AddComponent<CamFollow>();
        drone.camFollow.player = hero.gameObject;
        drone.col = drone.gameObject.AddComponent<CircleCollider2D>();
        drone.col.enabled = false;
        drone.limitText = Make("Limit").AddComponent<TextFlash>();
        drone.limitText.text = drone.limitText.gameObject.AddComponent<Text>();
        return drone;
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Run(1 / 60f);
        Input.SetKey(key, false);
    }

    // Puts the crosshair and a target on layer 2 to the drone's right, at the given distances.
    static GameObject Aim(Drone drone, float crosshair, float target, string tag)
    {
        drone.crosshair.transform.position = drone.transform.position + Vector3.right * crosshair;
        GameObject o = Make(tag, drone.transform.position.x + target, drone.transform.position.y, tag, 0.2f);
        o.layer = 2;
        return o;
    }

    [Fact]
    public void TabHandsControlToTheDroneWhichFliesAndFiresAndBack()
    {
        Drone drone = Build();
        Run(0.5f);
        // Before Tab, the drone that started at y 1 has moved down to between 0.5 and 0.9 after
        // 0.5 s.
        Assert.InRange(drone.transform.position.y, 0.5f, 0.9f);

        Press(KeyCode.Tab);
        Assert.False(hero.enabled);
        Assert.Same(drone.gameObject, drone.camFollow.player);
        Assert.True(drone.col.enabled);
        Input.SetAxis("HorizontalD", 1);
        Run(0.5f);
        Input.SetAxis("HorizontalD", 0);
        // HorizontalD held at 1 for 30 frames at droneSpeed 6 gives x ≈ 3, which is checked to one
        // decimal.
        Assert.Equal(3, drone.transform.position.x, 1);

        GameObject enemy = Aim(drone, 4, 2, "Enemy");
        Press(KeyCode.Mouse0);
        Run(1 / 60f);
        Assert.True(enemy == null);
        // The bar reads (10 − 0.1 − 3) / 10 = 0.69 of energyTotal; the 0.1 equals energyDrain 6
        // over one 1/60 s frame.
        Assert.Equal((10 - 0.1f - 3) / 10, drone.boltBar.rectTransform.localScale.y, 3);

        Press(KeyCode.Tab);
        Assert.True(hero.enabled);
        Assert.Same(hero.gameObject, drone.camFollow.player);
        Assert.False(drone.col.enabled);
    }

    [Fact]
    public void BeamSparesTargetsOffItsMaskOrPastTheCrosshair()
    {
        Drone drone = Build();
        Press(KeyCode.Tab);
        GameObject offMask = Aim(drone, 2, 1, "Enemy");
        // On layer 0 this target is outside droneBeamMask, which holds only layer 2. The Breakable
        // sits 3 units out, beyond the crosshair at 2.
        offMask.layer = 0;
        GameObject past = Aim(drone, 2, 3, "Breakable");
        Press(KeyCode.Mouse0);
        Run(1 / 60f);
        Assert.False(offMask == null);
        Assert.False(past == null);
    }

    [Fact]
    public void EmptyingTheEnergyLocksTheBeamForFiveSecondsAndSmokes()
    {
        Drone drone = Build();
        // A drain of 600 over one 1/60 s frame is 10, the whole energyTotal, so a single shot
        // empties the bar.
        drone.energyDrain = 600;
        Press(KeyCode.Tab);
        drone.crosshair.transform.position = drone.transform.position + Vector3.right * 2;
        Press(KeyCode.Mouse0);
        Run(1 / 60f);
        Assert.Equal(0, drone.boltBar.rectTransform.localScale.y);
        Assert.True(drone.smoke.isPlaying);

        GameObject enemy = Aim(drone, 2, 1, "Enemy");
        Input.SetKey(KeyCode.Mouse0, true);
        // Holding fire still does nothing at 4.7 s, and the enemy is gone by 5.2 s, so the lock
        // ends between the two.
        Run(4.7f);
        Assert.False(enemy == null);
        Run(0.5f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void PastTenUnitsTheDroneIsPulledBackAndTheLimitTextFlashes()
    {
        Drone drone = Build();
        drone.droneSpeed = 1;
        Press(KeyCode.Tab);
        // At x 13 the drone is more than ten units from the hero at the origin. With droneSpeed 1,
        // 12 frames bring it back only to between 12.7 and 12.9.
        drone.transform.position = new Vector3(13, 0, 0);
        Run(0.2f);
        Assert.InRange(drone.transform.position.x, 12.7f, 12.9f);
        Assert.True(drone.limitText.text.enabled);
        Run(0.5f);
        Assert.False(drone.limitText.text.enabled);

        // Back inside the limit, flashing stops and the text stays hidden.
        drone.transform.position = new Vector3(5, 0, 0);
        Run(0.5f);
        Assert.False(drone.limitText.flashing);
        Assert.False(drone.limitText.text.enabled);
    }

    [Fact]
    public void CrosshairSitsOnTheMousesWorldPoint()
    {
        GameObject cam = Make("Main Camera", 2, 1, "MainCamera");
        cam.transform.position = new Vector3(2, 1, -10);
        cam.AddComponent<Camera>();
        Crosshair cross = Make("Crosshair").AddComponent<Crosshair>();
        // The expected point (3, 0.5, 0) implies that screen (640, 360) maps to the camera's (2,
        // 1) and that 72 pixels make one world unit: +72 gives +1 in x and −36 gives −0.5 in y.
        Input.mousePosition = new Vector3(640 + 72, 360 - 36, 0);
        Run(1 / 60f);
        Assert.Equal(new Vector3(3, 0.5f, 0), cross.transform.position);
    }
}
