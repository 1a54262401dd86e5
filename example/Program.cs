// Starts the game. Host does the part that Unity would: it builds the scenes from the scripts of
// src/, runs their frames on typed commands and prints a text view of the screen.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.Start();
Console.WriteLine(Host.Commands);
for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Host.Do(line));

public static class Host
{
    /// <summary>
    /// Do returns this text for any first word it does not know, and the program prints it once at
    /// start.
    /// </summary>
    public const string Commands = "commands: left N, right N, fire, super, wait N, restart";
    /// <summary>
    /// Only objects with these names appear in the status line, so labels, spawn points, the
    /// ceiling and the weak point are left out.
    /// </summary>
    static readonly string[] shown = { "Player", "Enemy", "Asteroid", "Bullet", "SuperBullet", "Explosion" };
    public static GameObject ship, enemy, asteroid;
    static SpriteRenderer hpView;
    static TextMeshProUGUI[] labels;
    static EndGameManager end;

    public static void Start()
    {
        // Scenes must be registered before Engine.Begin, because loading a scene runs its builder
        // from this dictionary.
        SceneManager.scenes["GameScene"] = BuildGameScene;
        SceneManager.scenes["EndScene"] = () =>
        {
            // Kept in a field so that the restart command can call myStart on the end screen's
            // script.
            end = new GameObject("EndGameManager").AddComponent<EndGameManager>();
            Engine.Spawn(end.gameObject);
        };
        Engine.Begin("GameScene");
    }

    // An object with a blank sprite of its name, at (x, y), with a w x h box where it collides.
    static GameObject Make(string name, float x, float y, float w = 0, float h = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // With no width no collider is added, so such objects never take part in collisions.
        if (w > 0) go.AddComponent<BoxCollider2D>().size = new Vector3(w, h, 0);
        return go;
    }

    static void BuildGameScene()
    {
        // The explosion, the two bullets, the enemy and the asteroid are never spawned; they stay
        // outside the scene as templates that Instantiate copies.
        var explosion = Make("Explosion", 0, 0);
        explosion.AddComponent<Exposion>();
        var bullet = Make("Bullet", 0, 0, 0.2f, 0.4f);
        // Set finds fields by name through reflection, so each string must match a field of the
        // script exactly, or GetField gives null and SetValue throws.
        bullet.AddComponent<Bullet>().Set("eplosionPrefab", explosion);
        var superBullet = Make("SuperBullet", 0, 0, 0.3f, 0.5f);
        superBullet.AddComponent<SuperBullet>().Set("eplosionPrefab", explosion);
        enemy = Make("Enemy", 0, 0, 1, 1, "Enemy");
        enemy.AddComponent<Enemy>();
        asteroid = Make("Asteroid", 0, 0, 1, 1, "Asteroid");
        asteroid.AddComponent<Asteroid>();

        var data = Make("GameData", 0, 0);
        data.AddComponent<GameData>();
        var hpObject = Make("HP", -2, 5);
        hpView = hpObject.GetComponent<SpriteRenderer>();
        // Six sprites named hp0 to hp5, whose names the status line shows.
        var hp = hpObject.AddComponent<HP>().Set("hpSprites", Enumerable.Range(0, 6).Select(i => new Sprite("hp" + i)).ToArray());
        // Four labels, which Status reads in this order right after the scene name.
        labels = Enumerable.Range(0, 4).Select(i => Make("Label", 2, 5).AddComponent<TextMeshProUGUI>()).ToArray();
        ship = Make("Player", 0, -4, 1, 1, "Player");
        var sprites = new[] { new Sprite("ship"), new Sprite("damaged ship") };
        ship.GetComponent<SpriteRenderer>().sprite = sprites[0];
        var player = ship.AddComponent<Player>().Set("mySprites", sprites).Set("gunPoint", ship.transform)
            .Set("bulletPrefab", bullet).Set("superPrefab", superBullet).Set("myhp", hp).Set("hp", hp)
            .Set("Left", Make("Left", -2.5f, -4).transform).Set("Right", Make("Right", 2.5f, -4).transform)
            .Set("killedtxt", labels[0]).Set("destroyedtxt", labels[1]).Set("superstxt", labels[2]).Set("playertxt", labels[3]);
        // HP is given the player only after the player exists, since each refers to the other.
        hp.Set("player", player);
        var creator = Make("Creator", 0, 0);
        // Seven spawn points on y 4.5 at x = 0.8i - 2.4, so from -2.4 for i 0 to 2.4 for i 6.
        creator.AddComponent<Creator>().Set("Prefabs", new[] { enemy, asteroid, enemy, asteroid, enemy, asteroid })
            .Set("spawnPoints", Enumerable.Range(0, 7).Select(i => Make("SpawnPoint", 0.8f * i - 2.4f, 4.5f).transform).ToArray());

        // The ceiling sits at y 5.5 and the weak point at y -5.5, both 20 wide across the
        // playfield; the order of this list is the order in which the objects wake.
        foreach (var go in new[] { data, hpObject, ship, creator, Make("Ceiling", 0, 5.5f, 20, 0.2f, "Ceiling"), Make("WeakPoint", 0, -5.5f, 20, 0.2f, "WeakPoint") })
            Engine.Spawn(go);
    }

    // Runs a typed command and returns the status line, or the list of commands for an unknown one.
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or unreadable count means 1, so "left" gives 1 and "left 5" gives 5, while
        // "wait 0" or a negative count runs no frame.
        int n = words.Length > 1 && int.TryParse(words[1], out int count) ? count : 1;
        // An empty line gives null here and falls to the default branch.
        switch (words.FirstOrDefault())
        {
            case "left": Frames(n, -1); break;
            case "right": Frames(n, 1); break;
            case "fire": Frames(1, 0, "Fire1"); break;
            case "super": Frames(1, 0, "Fire2"); break;
            case "wait": Frames(n); break;
            case "restart":
                // end is set only once an end screen has been built, so restart before that just
                // runs one frame.
                if (end != null) end.myStart();
                Frames(1);
                break;
            default: return Commands;
        }
        return Status();
    }

    static void Frames(int n, float axis = 0, string button = null)
    {
        // The axis is held for all n frames, but the engine clears buttons after each frame, so a
        // button counts on the first frame only.
        Input.axes["Horizontal"] = axis;
        if (button != null) Input.buttonsDown.Add(button);
        for (int i = 0; i < n; i++) Engine.Frame();
        Input.axes["Horizontal"] = 0;
    }

    public static string Status()
    {
        if (SceneManager.activeScene != "GameScene") return SceneManager.activeScene;
        // Invariant formatting keeps the dot as decimal point, giving for example
        // Player(0.00,-4.00).
        var things = Engine.scene.Where(go => shown.Contains(go.name))
            .Select(go => FormattableString.Invariant($"{go.name}({go.transform.position.x:0.00},{go.transform.position.y:0.00})"));
        // The line reads scene | four labels | HP sprite | ship sprite | objects.
        return string.Join(" | ", labels.Select(l => l.text).Prepend(SceneManager.activeScene)
            .Append(hpView.sprite.name).Append(ship.GetComponent<SpriteRenderer>().sprite.name).Append(string.Join(" ", things)));
    }
}
