// Does the engine's part: builds each level as its scene would, sends the scripts' messages and
// plays a frame of 0.1 s for each line of standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Level
{
    /// <summary>
    /// NonPublic is included so that private message methods such as Start or Update, and private
    /// fields, are still found by reflection.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static SurfaceEffector2D effector;
    static Collision2D touch;
    static Rigidbody2D body;
    static PlayerController controller;
    static CrashDetector crashDetector;
    static Finish finish;

    public static void Main()
    {
        Load(0);
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Frame(line));
    }

    public static void Load(int buildIndex)
    {
        SceneManager.sceneCountInBuildSettings = 3;
        // LoadScene clears the scene list and pending Invokes and then calls Build, so every load
        // makes new objects and points the static fields above at them.
        SceneManager.buildLevel = Build;
        Time.deltaTime = 0.1f;
        SceneManager.LoadScene(buildIndex);
    }

    static void Build()
    {
        var ground = new GameObject("Ground") { tag = "Ground" };
        effector = ground.AddComponent<SurfaceEffector2D>();
        // One Collision2D is reused for every collision message, and it always names the ground
        // tagged "Ground".
        touch = new Collision2D { gameObject = ground };
        var rider = new GameObject("Rider") { tag = "Player" };
        body = rider.AddComponent<Rigidbody2D>();
        rider.AddComponent<Collider2D>();
        controller = rider.AddComponent<PlayerController>();
        var head = new GameObject("Head");
        crashDetector = head.AddComponent<CrashDetector>();
        head.AddComponent<AudioSource>();
        var finishLine = new GameObject("FinishLine");
        finish = finishLine.AddComponent<Finish>();
        finishLine.AddComponent<AudioSource>();
        // The scene list is copied first because AddComponent in the loop below adds to it, and
        // enumerating it directly would throw.
        var scripts = Object.scene.OfType<MonoBehaviour>().ToList();
        // Each ParticleSystem field gets its own object named after the field, so a field
        // snowParticle is printed as "snowParticle" after "playing".
        foreach (var script in scripts)
            foreach (var field in script.GetType().GetFields(Members).Where(f => f.FieldType == typeof(ParticleSystem)))
                field.SetValue(script, new GameObject(field.Name).AddComponent<ParticleSystem>());
        // Start runs only after every particle field is filled, so a Start that uses them finds
        // them set.
        foreach (var script in scripts)
            Send(script, "Start");
    }

    /// <summary>
    /// A script without the method gets null from GetMethod and is skipped.
    /// </summary>
    static void Send(MonoBehaviour script, string message, params object[] args) =>
        script.GetType().GetMethod(message, Members)?.Invoke(script, args);

    public static string Frame(string line)
    {
        var words = line.Split(' ');
        // Keys are replaced each frame: "W A land" holds W and A, and words that aren't key names
        // are ignored.
        Input.held = Enum.GetValues<KeyCode>().Where(key => words.Contains(key.ToString())).ToHashSet();
        // Contact messages go before Update so that Update sees them in the same frame.
        if (words.Contains("land")) Send(controller, "OnCollisionEnter2D", touch);
        if (words.Contains("jump")) Send(controller, "OnCollisionExit2D", touch);
        if (words.Contains("crash")) Send(crashDetector, "OnCollisionEnter2D", touch);
        if (words.Contains("finish")) Send(finish, "OnTriggerEnter2D", body.GetComponent<Collider2D>());
        foreach (var script in Object.scene.OfType<MonoBehaviour>().ToList())
            Send(script, "Update");
        Time.time += Time.deltaTime;
        // Remove returns false when an earlier call in this loop reloaded the level and cleared
        // the list, so the old level's calls are dropped.
        foreach (var call in MonoBehaviour.invokes.Where(call => call.due <= Time.time).ToList())
            if (MonoBehaviour.invokes.Remove(call))
                Send(call.target, call.methodName);
        return $"level {SceneManager.GetActiveScene().buildIndex} speed {effector.speed} effector {(effector.enabled ? "on" : "off")}"
            + $" spin {body.spin} playing{Names<ParticleSystem>(p => p.isPlaying)} played{Names<AudioSource>(a => a.played)}";
    }

    /// <summary>
    /// Each match adds a leading space, so no matches print "playing played".
    /// </summary>
    static string Names<T>(Func<T, bool> which) where T : Component =>
        string.Concat(Object.scene.OfType<T>().Where(which).Select(c => " " + c.name));
}
