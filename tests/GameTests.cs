/*
 * xUnit tests that load a scene with Program.Load, drive it with Program.Play lines as a player
 * would type them, and then check GameObjects, DataRepo and Engine state. DataRepo, Engine, Input
 * and Time are static and shared, so parallel runs are turned off and the constructor resets the
 * values the tests change before playing one empty frame. Objects are found by name, so the first
 * match in Engine.objects wins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a scene the start builds, through the lines a player types.
public class GameTests
{
    public GameTests()
    {
        DataRepo.scrap = 0;
        DataRepo.money = 100;
        DataRepo.fuel = 1000;
        // The LeftShift test leaves Time.timeScale at 0.3, which would shorten every frame's
        // deltaTime in the next test.
        Time.timeScale = 1;
        // QuitButtonEndsTheGame leaves quit set, and Play runs no frames while it is set.
        Engine.quit = false;
        // Lets go of the keys the last test held.
        Engine.Frame(new KeyCode[0], 0, null);
    }

    static GameObject Get(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws a NullReferenceException when no object has that name; use Get and Assert.Null to
    /// check that something is gone.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<TextMesh>(name).text;

    [Fact]
    public void StoryIsTypedAndLoadsTheNextScene()
    {
        Program.Load("Story1");
        // One second is 50 frames.
        Program.Play("for:1");
        Assert.StartsWith("Year", Text("story"));
        Assert.True(Get<AudioSource>("story").plays > 0);
        foreach (var (from, to) in new[] { ("Story1", "Story2"), ("Story2", "Tutorial1"), ("Tutorial1", "Main"), ("Lada", "Menu") })
        {
            Program.Load(from);
            // Plays at most 120 seconds and stops at the first change of level; LoadLevel takes
            // effect at the end of a frame, so the rest of that line's frames run in the new
            // scene.
            for (var i = 0; i < 120 && Application.loadedLevelName == from; i++)
            {
                Program.Play("for:1");
            }
            Assert.Equal(to, Application.loadedLevelName);
        }
    }

    [Fact]
    public void StoryMarkersWaitUnshownAndClear()
    {
        Program.Load("Story2");
        Program.Play("for:2");
        Assert.Equal("-Katjuska!", Text("story"));
        var before = "";
        // Text only grows while a passage is typed, so the loop ends on the first frame it gets
        // shorter, with before holding the last full text; 1000 frames is the cap.
        for (var i = 0; i < 1000 && Text("story").Length >= before.Length; i++)
        {
            before = Text("story");
            Program.Play("");
        }
        Assert.Equal("-Katjuska! Do you remember\nthe movie called\nBack to the Future?", before);
        Assert.Equal("", Text("story"));
    }

    [Fact]
    public void ScrapButtonSellsOneScrapAndNoneAtZero()
    {
        Program.Load("Main");
        DataRepo.scrap = 1;
        Program.Play("click:ScrapButton");
        // One scrap sells for 30: money goes from 100 to 130 and scrap to 0, with one sound
        // played.
        Assert.Equal((130, 0, 1), (DataRepo.money, DataRepo.scrap, Get<AudioSource>("ScrapButton").plays));
        // The empty line releases Mouse0, so the next click is a fresh key-down.
        Program.Play("");
        Program.Play("click:ScrapButton");
        Assert.Equal((130, 0), (DataRepo.money, DataRepo.scrap));
    }

    [Fact]
    public void ThrusterButtonBuysForExactlyThePrice()
    {
        Program.Load("Main");
        DataRepo.money = 10;
        Program.Play("click:ThrusterButton");
        var position = Get("Thruster(Clone)").transform.position;
        // Exactly 10 is enough: money falls to 0, and the clone sits at the button's x of -2 and
        // the rocket's y of 52.
        Assert.Equal((0, -2f, 52f, 1), (DataRepo.money, position.x, position.y, Get<AudioSource>("ThrusterButton").plays));
    }

    [Fact]
    public void ThrusterButtonRefusesTooLittleMoneyAndWhileFlying()
    {
        Program.Load("Main");
        DataRepo.money = 9;
        Program.Play("click:ThrusterButton");
        Assert.Null(Get("Thruster(Clone)"));
        DataRepo.money = 100;
        Program.Play("");
        Program.Play("click:ThrusterButton");
        // After launching with Space, the next click buys nothing and money stays at 90; after R,
        // buying works again and money drops to 80.
        Program.Play("Space");
        Program.Play("click:ThrusterButton");
        Assert.Equal(90, DataRepo.money);
        Program.Play("R");
        Program.Play("click:ThrusterButton");
        Assert.Equal(80, DataRepo.money);
    }

    [Fact]
    public void ThrusterMovesFuelBothWaysTurnsAndBindsAKey()
    {
        Program.Load("Main");
        DataRepo.fuel = 10;
        Program.Play("click:ThrusterButton");
        var thruster = Get<ThrusterProgramScript>("Thruster(Clone)");
        // From 10 fuel, two scroll-ups leave fuel at 0 and force at 10, one scroll-down returns
        // all 10, and a second scroll-down at force 0 changes nothing.
        Program.Play("over:Thruster(Clone) scroll:1");
        Program.Play("over:Thruster(Clone) scroll:1");
        Assert.Equal((0, 10f), (DataRepo.fuel, thruster.force));
        Program.Play("over:Thruster(Clone) scroll:-1");
        Assert.Equal((10, 0f), (DataRepo.fuel, thruster.force));
        Program.Play("over:Thruster(Clone) scroll:-1");
        Assert.Equal((10, 0f), (DataRepo.fuel, thruster.force));
        // A right click turns the thruster to 45 degrees, and its text then starts with the bound
        // key's name, LeftArrow.
        Program.Play("rclick:Thruster(Clone)");
        Assert.Equal((45f, "LeftArrow\n0"), (thruster.transform.eulerAngles.z, Text("text")));
        // Holding a key while pointing at the thruster binds that key, here A.
        Program.Play("over:Thruster(Clone) A");
        Assert.Equal("A\n0", Text("text"));
    }

    [Fact]
    public void LaunchJoinsEveryPartAndTwoKeysFireTogether()
    {
        Program.Load("Main");
        Program.Play("click:ThrusterButton");
        Program.Play("");
        Program.Play("click:ThrusterButton");
        var thrusters = GameObject.FindGameObjectsWithTag("part");
        // Both thrusters share a name, so the second is addressed by its number in the last
        // printout.
        var second = Program.shown.IndexOf(thrusters[1]);
        Program.Play("over:Thruster(Clone) scroll:1");
        Program.Play($"over:{second} scroll:1");
        Program.Play($"over:{second} D");
        // Space is pressed in two lines with an empty line between, so each press is a fresh
        // key-down.
        Program.Play("Space");
        Program.Play("");
        Program.Play("Space");
        var rocket = Get("Rocket");
        Assert.Equal(RigidbodyType2D.Dynamic, rocket.GetComponent<Rigidbody2D>().bodyType);
        Assert.All(thrusters, t => Assert.Equal(RigidbodyType2D.Dynamic, t.GetComponent<Rigidbody2D>().bodyType));
        Assert.Equal(2, rocket.components.OfType<FixedJoint2D>().Count(j => j.enabled));
        // After launch KasausMusa is silent, LentoMusa is at full volume and the trail lasts 99.
        Assert.Equal((0f, 1f, 99f), (Get<AudioSource>("KasausMusa").volume, Get<AudioSource>("LentoMusa").volume, rocket.GetComponent<TrailRenderer>().time));

        // Half a second is 25 frames with LeftArrow, D and LeftShift held; LeftShift sets the time
        // scale to 0.3, both thrusters' force drops from 10 to about 8.5, and each body is pushed
        // downwards.
        Program.Play("LeftArrow D LeftShift for:0.5");
        Assert.Equal(0.3f, Time.timeScale);
        Assert.All(thrusters, t => Assert.InRange(t.GetComponent<ThrusterProgramScript>().force, 8.4f, 8.6f));
        Assert.All(thrusters, t => Assert.True(t.GetComponent<Rigidbody2D>().force.y < 0));
        Assert.NotNull(Get("explosion(Clone)"));

        Program.Play("rclick:Thruster(Clone) at:Thruster(Clone):0:60");
        Assert.Equal(0f, thrusters[0].transform.eulerAngles.z);
        Assert.Equal(1, rocket.components.OfType<FixedJoint2D>().Count(j => j.enabled));
    }

    [Fact]
    public void FlightPullsZoomsAndSwitchesCamerasWithoutLaunchingEmpty()
    {
        Program.Load("Main");
        // Space with no parts bought leaves the rocket Static and adds no joints.
        Program.Play("Space");
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("Rocket").bodyType);
        Assert.Empty(Get("Rocket").components.OfType<FixedJoint2D>());
        // Moved to y 141, the rocket is pulled down and the main camera's size reaches 8.
        Program.Play("at:Rocket:0:141");
        Assert.Equal(8f, Get<Camera>("Main Camera").orthographicSize, 3);
        Assert.True(Get<Rigidbody2D>("Rocket").force.y < 0);
        // M swaps to FarCam only while held: the next empty line switches back.
        Program.Play("M");
        Assert.Equal(0.85f, Get("infoText").transform.localScale.x, 3);
        Assert.Equal("Volunteer #0\nScrap: 0\nVodka: 0", Text("infoText"));
        Assert.Equal((false, true), (Get<Camera>("Main Camera").enabled, Get<Camera>("FarCam").enabled));
        Program.Play("");
        Assert.Equal((true, false), (Get<Camera>("Main Camera").enabled, Get<Camera>("FarCam").enabled));
    }

    [Fact]
    public void CrashDestroysPartsAndAClickSendsTheNextVolunteer()
    {
        Program.Load("Main");
        Program.Play("click:ThrusterButton");
        Program.Play("Space");
        // The move runs before the collision, so the rocket crashes at x 5, where the flag later
        // appears.
        Program.Play("at:Rocket:5:150 hit:Rocket:planet");
        var rocket = Get("Rocket");
        Assert.Equal(RigidbodyType2D.Static, rocket.GetComponent<Rigidbody2D>().bodyType);
        Assert.Null(Get("Thruster(Clone)"));
        Assert.Empty(rocket.components.OfType<FixedJoint2D>());
        Assert.NotNull(Get("flyingBear(Clone)"));
        Assert.NotNull(Get("explosion(Clone)"));
        Assert.Equal((false, false, true), (rocket.GetComponent<Renderer>().enabled, Get<Renderer>("infoText").enabled, Get<Renderer>("infoText3").enabled));

        // Mouse0 with no pointer is a click on no object.
        Program.Play("Mouse0");
        Assert.Equal(5f, Get("flag(Clone)").transform.position.x);
        Assert.True(Get<BoxCollider>("ThrusterButton").enabled);
        Program.Play("");
        Program.Play("click:ThrusterButton");
        Program.Play("Mouse0");
        Assert.Equal(-2f, Get("Thruster(Clone)").transform.position.x);
        // 2.1 seconds is 105 frames; by then the rocket is back at (0, 52), Static, with no trail,
        // and the next volunteer is shown.
        Program.Play("for:2.1");
        Assert.Equal((0f, 52f, RigidbodyType2D.Static, 0f), (rocket.transform.position.x, rocket.transform.position.y, rocket.GetComponent<Rigidbody2D>().bodyType, rocket.GetComponent<TrailRenderer>().time));
        Assert.Equal((true, true, false), (rocket.GetComponent<Renderer>().enabled, Get<Renderer>("infoText").enabled, Get<Renderer>("infoText3").enabled));
        Assert.StartsWith("Volunteer #1", Text("infoText"));
    }

    [Fact]
    public void ThrusterHittingAPlanetGoesAndRBlowsUpALiveRocket()
    {
        Program.Load("Main");
        Program.Play("click:ThrusterButton");
        // A thruster hitting the planet is removed even before launch.
        Program.Play("hit:Thruster(Clone):planet");
        Assert.Null(Get("Thruster(Clone)"));
        Program.Play("R");
        Assert.False(Get<Renderer>("Rocket").enabled);
        Program.Play("for:2.1");
        Assert.True(Get<Renderer>("Rocket").enabled);
        Assert.StartsWith("Volunteer #1", Text("infoText"));
    }

    [Fact]
    public void ScrapTurnsAndIsCollectedNearbyAndPlanetsStay()
    {
        Program.Load("Main");
        // In one second the scrap turns about 10 degrees.
        Program.Play("for:1");
        Assert.InRange(Get("scrap").transform.eulerAngles.z, 9.9f, 10.1f);
        // Placed 3 units from the rocket at (0, 52), the scrap is collected and removed.
        Program.Play("at:scrap:0:55");
        Assert.Equal(1, DataRepo.scrap);
        Assert.Null(Get("scrap"));
        // The planet adds its 5 scrap, making 6, and stays.
        Program.Play("hit:Rocket:planet");
        Assert.Equal(6, DataRepo.scrap);
        Assert.NotNull(Get("planet"));
    }

    [Fact]
    public void SpawnerKeepsSpawningAtItsPlace()
    {
        Program.Load("Main");
        // 1.6 seconds is 80 frames; the count of copies must grow between the two runs.
        Program.Play("for:1.6");
        var first = Engine.objects.Count(g => g.name == "scrap(Clone)");
        Program.Play("for:1.6");
        var spawned = Engine.objects.Where(g => g.name == "scrap(Clone)").ToList();
        Assert.InRange(first, 1, spawned.Count - 1);
        Assert.All(spawned, g => Assert.Equal((30f, 90f), (g.transform.position.x, g.transform.position.y)));
    }

    [Fact]
    public void CameraEasesAboveItsTargetAndStaysWithoutOne()
    {
        Program.Load("Main");
        // With the rocket at y 100 for 3 seconds, the camera settles just below y 105 at z -15.
        Program.Play("at:Rocket:0:100 for:3");
        var camera = Get("Main Camera").transform;
        Assert.InRange(camera.position.y, 104.9f, 105f);
        Assert.Equal(-15f, camera.position.z, 3);
        // With no target the camera stays where it is, even though the rocket moves to y 200.
        camera.GetComponent<SmoothCameraFollow>().target = null;
        Program.Play("at:Rocket:0:200 for:1");
        Assert.InRange(camera.position.y, 104.9f, 105f);
    }

    [Fact]
    public void SpinnersTurnFasterAndSteadily()
    {
        Program.Load("Menu");
        // 0.1 seconds is 5 frames: the first spinner reaches 15 degrees and the second 5, three
        // times slower.
        Program.Play("for:0.1");
        Assert.Equal((15f, 5f), (Get("spinner").transform.eulerAngles.z, Get("spinner2").transform.eulerAngles.z));
    }

    [Fact]
    public void QuitButtonEndsTheGame()
    {
        Program.Load("Menu");
        Program.Play("click:QuitButton");
        // Play runs no frames once quit is set, so Engine.time does not move.
        var time = Engine.time;
        Program.Play("for:1");
        Assert.Equal((true, time), (Engine.quit, Engine.time));
    }

    [Fact]
    public void UnknownWordsAndObjectsSkipTheLine()
    {
        Program.Load("Main");
        var time = Engine.time;
        // "fly" spoils the whole line, so Space is not pressed and no time passes.
        Assert.Equal("unknown word or object: fly\n", Program.Play("Space fly"));
        Assert.Equal("unknown word or object: over:nothing\n", Program.Play("over:nothing"));
        Assert.Equal(time, Engine.time);
    }
}
