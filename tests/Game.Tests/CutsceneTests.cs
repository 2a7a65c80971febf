/*
 * Builds each cutscene's objects by hand, advances time with Run and checks which effects have
 * happened at each point. Run plays whole 1/60 s frames, so the checks fall at running totals of
 * 1.9, 3.9, 4.2, 5.5, 7.1, 11.9 and 12.3 seconds. Each step is bracketed between one check before
 * it and one after.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CutsceneTests : SceneTest
{
    [Fact]
    public void IntroFiresTheBeamZoomsDropsTheBotAndFadesOut()
    {
        CutSceneController cut = Make("Cutscene").AddComponent<CutSceneController>();
        cut.mainCamera = Make("Main Camera", 10, 0, "MainCamera").AddComponent<Camera>();
        cut.player = Make("Player", 0, 2);
        cut.bossBolt = Make("Beam");
        cut.bossBolt.AddComponent<BossBolt>();
        cut.bossBolt.SetActive(false);
        cut.bossBoltTransform = Make("Marker", 5, 5).transform;
        cut.bossBoltTransform.localScale = new Vector3(2, 3, 1);
        GameObject bot = Make("Bot");
        cut.botBody = bot.AddComponent<Rigidbody2D>();
        cut.botBody.gravityScale = 0;
        cut.botAnim = bot.AddComponent<Animator>();
        cut.botSystem = bot.AddComponent<ParticleSystem>();
        cut.fade = Make("Fade").AddComponent<Image>();
        cut.fadeSpeed = 0.1f;
        cut.nextlevelIndex = 4;

        Run(1.9f);
        Assert.Null(GameObject.Find("Beam(Clone)"));
        Run(2);
        // At 3.9 s the spawned beam carries the marker's scale (2, 3, 1) rather than the
        // template's default scale.
        Assert.Equal(new Vector3(2, 3, 1), GameObject.Find("Beam(Clone)").transform.localScale);
        Run(0.3f);
        Assert.Null(GameObject.Find("Beam(Clone)"));
        Assert.Equal(10, cut.mainCamera.transform.position.x);

        Run(1.3f);
        // By 5.5 s the camera has left x 10 but has not reached the player at x 0, and its z is
        // held at -10.
        Assert.InRange(cut.mainCamera.transform.position.x, 0.1f, 9);
        Assert.Equal(-10, cut.mainCamera.transform.position.z);
        Assert.InRange(cut.mainCamera.orthographicSize, 1.1f, 4.5f);
        Assert.Equal(0, cut.botBody.gravityScale);
        Run(1.6f);
        Assert.Equal(1, cut.botBody.gravityScale);
        Assert.False(cut.botAnim.enabled);
        Assert.True(cut.botSystem.isPlaying && cut.botSystem.loop);

        // At 11.9 s the red channel is still 1 and the scene is unchanged; by 12.3 s the channel
        // is 0 and build index 4 is active.
        Run(4.8f);
        Assert.Equal(1, cut.fade.color.r);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run(0.4f);
        Assert.Equal(0, cut.fade.color.r);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EndCutsceneWaitsFiveSecondsThenFadesAndLoads()
    {
        EndCutscene end = Make("End").AddComponent<EndCutscene>();
        end.fade = Make("Fade").AddComponent<Image>();
        end.fadeSpeed = 0.25f;
        end.nextlevelIndex = 3;
        // Run(4.9) is 294 frames. The next 0.3 s takes the total to 5.2 s, past the five-second
        // wait and the fade at fadeSpeed 0.25.
        Run(4.9f);
        Assert.Equal(1, end.fade.color.r);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run(0.3f);
        Assert.Equal(0, end.fade.color.r);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
