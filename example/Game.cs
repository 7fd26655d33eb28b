// The start, doing the Unity editor's part: it builds one level in code and plays a frame a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the built level in static fields so that Play and the tests can reach the player, enemy,
/// manager and game-over panel after Build.
/// </summary>
public static class Game
{
    public static GameObject Player, Enemy, Manager, Panel;
    static Image Bar;

    public static void Build()
    {
        // Build empties the shared scene and resets the loaded-scene index and quit flag first, so
        // it can be called again to start over, as the tests do between cases.
        GameObject.all.Clear();
        SceneManager.loadedScene = -1;
        Application.quitRequested = false;
        // The ground is 40 wide and 1 high, centred at y -0.5, so its top is at y 0, where the
        // 1-high player box centred at 0.5 rests.
        Box("Ground", 0, -0.5f, false).GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
        Player = Box("Player", 0, 0.5f, false);
        Player.tag = "Player";
        Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<SpriteRenderer>();
        Player.AddComponent<Animator>();
        Player.AddComponent<PlayerMovement>();
        PlayerAttack attack = Player.AddComponent<PlayerAttack>();
        attack.attackPoint = Place("AttackPoint", 0.5f, 0, Player.transform).transform;
        // Bit 8 of the mask matches the enemy's layer 8 set below, so attacks can reach the enemy;
        // a mask without that bit misses it.
        attack.enemyLayers = new LayerMask { value = 1 << 8 };
        Bar = new GameObject("HealthBar").AddComponent<Image>();
        // The health bar field of Health is private, so reflection hands it the Image that Play
        // later reports as bar.
        typeof(Health).GetField("Vida", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Player.AddComponent<Health>(), Bar);
        // The feet sit at y -0.51 relative to the player, 0.01 below the bottom edge of its box.
        Place("Feet", 0, -0.51f, Player.transform).AddComponent<CheckGround>();
        Enemy = Box("Enemy", 2.5f, 0.5f, true);
        Enemy.tag = "Enemy";
        Enemy.layer = 8;
        Enemy.AddComponent<Animator>();
        Enemy.AddComponent<EnemyController>();
        Manager = new GameObject("Manager");
        LevelManager levels = Manager.AddComponent<LevelManager>();
        levels.respawnPoint = Place("RespawnPoint", -2, 0.5f).transform;
        levels.PlayerPrefab = Player;
        Box("ToSampleScene", -5, 0.5f, true).AddComponent<Collision2>().Manager = Manager;
        Box("ToNivel2", 5, 0.5f, true).AddComponent<Collision>().Manager = Manager;
        // This trigger's bottom is at y 1.3, above the standing player's top at y 1, so the player
        // has to leave the ground to touch it.
        Box("ToWin", 0, 1.8f, true).AddComponent<WinOnTriggerEnter>().Manager = Manager;
        Panel = new GameObject("GameOverPanel");
        Panel.AddComponent<GameOverScreen>();
        // The panel starts inactive; Play reports it only once something sets it active.
        Panel.SetActive(false);
    }

    static GameObject Place(string name, float x, float y, Transform parent = null)
    {
        GameObject place = new GameObject(name);
        place.transform.parent = parent;
        place.transform.localPosition = new Vector2(x, y);
        return place;
    }

    static GameObject Box(string name, float x, float y, bool isTrigger)
    {
        GameObject box = Place(name, x, y);
        box.AddComponent<BoxCollider2D>().isTrigger = isTrigger;
        return box;
    }

    // One frame: the line's words are the keys of that frame, or it clicks a button.
    public static string Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        LevelManager levels = Manager.GetComponent<LevelManager>();
        // Keys are cleared every frame, so a key counts only for the frame of its line; a command
        // line such as menu holds no keys.
        Input.keys.Clear();
        switch (words.FirstOrDefault())
        {
            // Commands take their number from the second word; a missing or non-numeric word
            // throws from the index or from int.Parse.
            case "menu": levels.CambiarNivel(int.Parse(words[1])); break;
            case "quit": levels.Salir(); break;
            case "respawn": levels.Respawn(); break;
            case "gameover": Panel.GetComponent<GameOverScreen>().Setup(int.Parse(words[1])); break;
            // An empty line gives null from FirstOrDefault and lands here, playing a frame with no
            // keys held.
            default: Input.keys.UnionWith(words); break;
        }
        Engine.Frame();
        string text = "";
        // Every object tagged Player is reported, so a respawned copy adds its own line; all of
        // those lines show the one shared Bar.
        foreach (GameObject player in GameObject.all.Where(g => g.tag == "Player"))
        {
            Vector2 p = player.transform.position, v = player.GetComponent<Rigidbody2D>().velocity;
            text += $"Player at ({p.x:F2}, {p.y:F2}) velocity ({v.x:F2}, {v.y:F2}) facing {(player.GetComponent<SpriteRenderer>().flipX ? "left" : "right")}"
                + $" health {player.GetComponent<Health>().healthValue:F2} bar {Bar.fillAmount:F2}{On(player, "run", "jump", "fall", "attack")}\n";
        }
        text += $"Enemy{On(Enemy, "hit", "dead")} collider {(Enemy.GetComponent<Collider2D>().enabled ? "on" : "off")}\n";
        text += Panel.activeSelf ? "GameOverPanel active\n" : "";
        // The report is taken before EndFrame, which clears animator triggers and, after a scene
        // load, empties the scene.
        Engine.EndFrame();
        if (SceneManager.loadedScene >= 0)
        {
            // The index is printed as its LevelManager.Levels name, such as Nivel1 for 1 in the
            // tests.
            text += (LevelManager.Levels)SceneManager.loadedScene + "\n";
        }
        else if (Application.quitRequested)
        {
            text += "quit\n";
        }
        return text;
    }

    /// <summary>
    /// Lists each named animator bool or trigger that is set, each after a space, such as " run
    /// attack", or gives an empty string when none is.
    /// </summary>
    static string On(GameObject g, params string[] names) => string.Concat(names.Where(g.GetComponent<Animator>().GetBool).Select(name => " " + name));

    static void Main()
    {
        Build();
        string line;
        // Reading stops once a scene is loaded, quit is asked for, or input ends.
        while (SceneManager.loadedScene < 0 && !Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Play(line));
        }
    }
}
