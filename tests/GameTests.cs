/*
 * Each test drives the level through Game.Play, one frame per line, and checks the text report or
 * the state of components. Xunit makes a new instance for each test, so the constructor rebuilds
 * the level every time, and tests that need a different setup call Build again midway. The helper
 * repeats a line over many frames. At the stub's fixed 0.02-second step, 25 frames make half a
 * second and 50 make one second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that xunit runs these one at a time on the stand-in's static scene.
public class GameTests
{
    public GameTests()
    {
        Game.Build();
    }

    static string Play(string line, int frames = 1)
    {
        string text = "";
        // Stops early once a scene is loaded, because that frame empties the scene and later
        // frames would run on nothing.
        for (int i = 0; i < frames && SceneManager.loadedScene < 0; i++)
        {
            text += Game.Play(line);
        }
        return text;
    }

    static Rigidbody2D Body => Game.Player.GetComponent<Rigidbody2D>();

    [Fact]
    public void RunsAndFaces()
    {
        // Ten frames of holding d are 0.2 seconds of running.
        Assert.Contains("at (0.25, 0.50) velocity (1.40, 0.00) facing right health 1.00 bar 1.00 run", Play("d", 10));
        Assert.Contains("velocity (-1.40, 0.00) facing left", Play("a", 2));
        string text = Play("");
        Assert.DoesNotContain("run", text);
        Assert.Contains("facing left", text);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndLands()
    {
        Play("d", 40);
        Play("w");
        Assert.Equal(3f, Body.velocity.y, 3);
        Play("", 10);
        Assert.Contains("jump", Play("w"));
        Assert.True(Body.velocity.y < 1);
        Assert.Contains("fall", Play("", 10));
        Play("", 20);
        Assert.DoesNotContain("jump", Play(""));
    }

    [Fact]
    public void AttacksAtOnceThenEveryHalfSecondWithinReachAndOnTheMask()
    {
        // Nothing is in reach at the start, so the attack shows but the enemy is not hit.
        Assert.EndsWith("attack\nEnemy collider on\n", Play("space"));
        Play("d", 40);
        Assert.Contains("Enemy hit", Play("space"));
        // 24 more frames are 0.48 seconds, short of the half second, so no second attack starts;
        // the next press, 0.5 seconds after the last attack, lands.
        Assert.DoesNotContain("attack", Play("space", 24));
        Assert.Contains("Enemy hit", Play("space"));
        Game.Player.GetComponent<PlayerAttack>().enemyLayers = new LayerMask { value = 1 << 9 };
        Assert.EndsWith("attack\nEnemy collider on\n", Play("space", 25));
    }

    [Fact]
    public void EnemyDiesOnTheFourthHitAndIsHitNoMore()
    {
        Play("d", 40);
        // 76 frames hold attacks at frames 1, 26, 51 and 76: three hits that leave the enemy alive
        // and a fourth that kills it.
        string text = Play("space", 76);
        Assert.Equal(3, text.Split("Enemy hit collider on").Length - 1);
        Assert.EndsWith("Enemy hit dead collider off\n", text);
        Assert.DoesNotContain("Enemy hit", Play("space", 25));
        Game.Build();
        // Rebuilt with maxHealth 30, the enemy dies on the first hit.
        Game.Enemy.GetComponent<EnemyController>().maxHealth = 30;
        Play("d", 40);
        Assert.EndsWith("Enemy hit dead collider off\n", Play("space"));
    }

    [Fact]
    public void HealthFollowsHitsToGameOver()
    {
        Assert.Contains("health 0.90 bar 0.90", Play("n"));
        Play("d", 70);
        Play("a", 30);
        Play("d", 30);
        Assert.Equal(0.7f, Game.Player.GetComponent<Health>().healthValue, 3);
        // From 0.7, six frames of n at 0.1 each, the drop the first assertion shows, leave 0.1, so
        // no scene loads yet; the seventh brings health to zero and loads GameOverScreen.
        Play("n", 6);
        Assert.Equal(-1, SceneManager.loadedScene);
        Assert.EndsWith("GameOverScreen\n", Play("n"));
    }

    [Theory]
    [InlineData("a", "SampleScene", -5, 0.5f)]
    [InlineData("d", "Nivel2", 5, 0.5f)]
    [InlineData("w", "Win", 0, 1.8f)]
    public void LevelTriggersLoadTheirSceneForThePlayerOnly(string key, string scene, float x, float y)
    {
        Game.Enemy.transform.position = new Vector2(x, y);
        // With the enemy placed on the trigger, one frame shows that it loads no scene.
        Play("");
        Assert.Equal(-1, SceneManager.loadedScene);
        // 300 frames, six seconds, give the player time to reach the trigger; the helper stops at
        // the frame that loads the scene.
        Assert.EndsWith(scene + "\n", Play(key, 300));
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Assert.EndsWith("Nivel1\n", Play("menu 1"));
        Game.Build();
        Assert.EndsWith("quit\n", Play("quit"));
        // The static call runs on an empty scene and still loads index 4, so it needs no
        // LevelManager object in the scene.
        GameObject.all.Clear();
        LevelManager.CambiarNivelStatic(LevelManager.Levels.Win);
        Assert.Equal(4, SceneManager.loadedScene);
    }

    [Fact]
    public void RespawnedPlayerAppearsAndPlays()
    {
        Play("respawn");
        GameObject copy = GameObject.all.Last(g => g.tag == "Player");
        Assert.Equal(-2f, copy.transform.position.x, 3);
        Play("d", 10);
        Assert.Equal(1.4f, copy.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(copy.transform.position.x > -1.8f);
    }

    [Fact]
    public void GameOverButtonShowsThePanel()
    {
        Assert.DoesNotContain("GameOverPanel", Play(""));
        Assert.Contains("GameOverPanel active", Play("gameover 7"));
    }
}
