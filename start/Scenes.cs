/*
 * Registers a builder for each scene name in Engine.scenes, and each builder creates GameObjects,
 * adds components and fills the public fields that the game's scripts read. Make places an object
 * in the scene; Prefab does the same and then takes it out of Engine.objects, so that frames,
 * printouts and GameObject.Find ignore it until Instantiate copies it back in. The four story
 * scenes share one builder, and the Main scene links its rocket, camera, buttons, thruster prefab
 * and scrap by setting fields directly.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code when loaded: only the objects that the scripts look up or that carry
/// them, with the inspector values that the scripts read. Art and sound are blank.
/// </summary>
public static partial class Program
{
    /// <summary>
    /// A static constructor, so the scenes are registered before Main or a test's Program.Load
    /// first reaches Program.
    /// </summary>
    static Program()
    {
        foreach (var story in new[] { "Story1", "Story2", "Tutorial1", "Lada" })
        {
            Engine.scenes[story] = StoryScene;
        }
        Engine.scenes["Menu"] = MenuScene;
        Engine.scenes["Main"] = MainScene;
    }

    static GameObject Make(string name, float x, float y, params System.Type[] components)
    {
        // The constructor already adds the object to Engine.objects.
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        foreach (var c in components)
        {
            // A type that is not a Component fails the cast inside AddComponent.
            g.AddComponent(c);
        }
        return g;
    }

    // A prefab is kept out of the scene; Instantiate copies it in.
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var g = Make(name, 0, 0, components);
        // The prefab is not marked destroyed, so it still counts as live when Instantiate copies
        // it.
        Engine.objects.Remove(g);
        return g;
    }

    static void StoryScene()
    {
        var story = Make("story", 0, 0, typeof(StoryScript), typeof(TextMesh), typeof(AudioSource));
        story.GetComponent<StoryScript>().voices = new[] { new AudioClip() };
    }

    static void MenuScene()
    {
        Make("QuitButton", 0, -3, typeof(QuitScript), typeof(BoxCollider));
        Make("spinner", -4, 0, typeof(RotateScript));
        Make("spinner2", 4, 0, typeof(RotateScript2));
    }

    // In this order, so that the rocket's Update runs before the button's and the thrusters'.
    static void MainScene()
    {
        Make("ground", 0, 0);
        // Static keeps the rocket in place until launch; the tests expect it Dynamic once launched
        // and Static again after a crash.
        var rocket = Make("Rocket", 0, 52, typeof(rocketScript), typeof(Rigidbody2D), typeof(Renderer), typeof(TrailRenderer));
        rocket.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Make("Main Camera", 0, 57, typeof(Camera), typeof(SmoothCameraFollow)).GetComponent<SmoothCameraFollow>().target = rocket.transform;
        Make("FarCam", 0, 100, typeof(Camera)).GetComponent<Camera>().enabled = false;
        Make("infoText", -6, 58, typeof(TextMesh), typeof(Renderer));
        Make("infoText2", 6, 58, typeof(TextMesh), typeof(Renderer));
        Make("infoText3", 0, 56, typeof(TextMesh), typeof(Renderer)).GetComponent<Renderer>().enabled = false;
        var script = rocket.GetComponent<rocketScript>();
        script.kasausMusa = Make("KasausMusa", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
        script.lentoMusa = Make("LentoMusa", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
        script.explosion = Prefab("explosion", typeof(ParticleSystem));
        script.flyingBear = Prefab("flyingBear");
        script.flag = Prefab("flag");
        // The rocket starts with no parts, joints or distances; bought thrusters are added during
        // play.
        script.parts = new GameObject[0];
        script.distances = new float[0];
        script.joints = new FixedJoint2D[0];

        var thruster = Prefab("Thruster", typeof(ThrusterProgramScript), typeof(Rigidbody2D), typeof(BoxCollider), typeof(AudioSource));
        // Copies keep the tag, so FindGameObjectsWithTag("part") finds the bought thrusters but
        // not this prefab, which is outside Engine.objects.
        thruster.tag = "part";
        thruster.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        thruster.GetComponent<ThrusterProgramScript>().explosion = script.explosion.GetComponent<ParticleSystem>();
        thruster.GetComponent<ThrusterProgramScript>().sound = new AudioClip();
        // Parenting the text prefab makes Copy copy it too, so each bought thruster gets its own
        // "text" object in the scene.
        Prefab("text", typeof(TextMesh)).transform.SetParent(thruster.transform);
        var button = Make("ThrusterButton", -2, 53, typeof(ThrusterButtonScript), typeof(BoxCollider), typeof(AudioSource));
        button.GetComponent<ThrusterButtonScript>().thruster = thruster;
        button.GetComponent<ThrusterButtonScript>().clip = new AudioClip();
        Make("ScrapButton", -6, 53, typeof(ScrapButtonScript), typeof(BoxCollider), typeof(AudioSource)).GetComponent<ScrapButtonScript>().clip = new AudioClip();

        // The planet is worth 5 scrap and, being marked as a planet, stays after a collision; the
        // tests see scrap go from 1 to 6 and the planet remain.
        var planet = Make("planet", 0, 200, typeof(ScrapScript));
        planet.tag = "planet";
        planet.GetComponent<ScrapScript>().planet = true;
        planet.GetComponent<ScrapScript>().amountOfScrap = 5;
        Make("scrap", 10, 60, typeof(ScrapScript)).GetComponent<ScrapScript>().amountOfScrap = 1;
        // This prefab is also named "scrap", so its copies appear as "scrap(Clone)" and do not
        // shadow the scene's own scrap in GameObject.Find.
        var spawned = Prefab("scrap", typeof(ScrapScript));
        spawned.GetComponent<ScrapScript>().amountOfScrap = 1;
        Make("spawner", 30, 90, typeof(SpawnScript)).GetComponent<SpawnScript>().spawnable = spawned;
    }
}
