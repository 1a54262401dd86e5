/*
 * Tests run the game through Host. Put places copies of the prefabs with Instantiate, Do runs
 * frames, and most checks read the text that Status builds, while some call Player's counters
 * directly to skip many shots. LoseHealth costs one HP a frame by dropping asteroids onto the weak
 * point, and WaitFor runs frames until a text shows. Timings rest on 0.02 seconds a frame, so 50
 * frames make one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts GameScene afresh as the example builds it; the tests share one engine, so they
// stay in this one class and run one at a time.
public class GameTests
{
    public GameTests() => Host.Start();

    /// <summary>
    /// Instantiate spawns the copy, so its scripts wake at once and start on the next frame;
    /// default gives an empty rotation.
    /// </summary>
    static GameObject Put(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), default);

    // Asteroids that get past, one a frame, since HP takes one point a frame at most.
    static void LoseHealth(int points)
    {
        for (int i = 0; i < points; i++)
        {
            // At x 2 the asteroid misses the ship at x 0 (gap 2 against half-widths 1), while at y
            // -5.2 it overlaps the weak point: 0.3 apart times 2 is 0.6, under 0.2 + 1.
            Put(Host.asteroid, 2, -5.2f);
            Host.Do("wait");
        }
    }

    static string WaitFor(string text)
    {
        string status = Host.Status();
        // Stops after 100 frames and returns the last status even if the text never showed, so the
        // caller's assertion fails there.
        for (int i = 0; i < 100 && !status.Contains(text); i++) status = Host.Do("wait");
        return status;
    }

    [Fact]
    public void ShipMovesAndStopsAtTheBounds()
    {
        Host.Do("right");
        Assert.Equal(0.1f, Host.ship.transform.position.x, 4);
        Host.Do("right 40");
        // The bounds sit at x 2.5 and -2.5; the ship may pass them by one step, hence the 2.61
        // margin.
        Assert.InRange(Host.ship.transform.position.x, 2.5f, 2.61f);
        Host.Do("left 80");
        Assert.InRange(Host.ship.transform.position.x, -2.61f, -2.5f);
    }

    [Fact]
    public void ShotLeavesAtTheCeilingOrKillsTheFirstEnemyItMeets()
    {
        Host.Do("fire");
        // 45 frames carry the shot from y -4 past the ceiling at 5.5.
        Assert.DoesNotContain("Bullet(", Host.Do("wait 45"));
        Put(Host.enemy, 0, 0);
        Put(Host.enemy, 0, 2);
        Host.Do("fire");
        string status = Host.Do("wait 20");
        Assert.Contains("Killed : 1", status);
        Assert.Contains("Explosion(", status);
        // Only the nearer enemy at y 0 dies; the one at y 2 stays.
        Assert.Single(Engine.scene, go => go.name == "Enemy");
        Assert.DoesNotContain("Bullet(", status);
    }

    [Fact]
    public void SuperShotIsSpentAndPiercesAndNeedsSupersLeft()
    {
        Put(Host.enemy, 0, 0);
        Put(Host.asteroid, 0, 2);
        // The game starts with one super, which this shot spends.
        Assert.Contains("Supers : 0", Host.Do("super"));
        string status = Host.Do("wait 40");
        Assert.Contains("Killed : 1 | Destroyed : 1", status);
        Assert.DoesNotContain("Enemy(", status);
        Assert.DoesNotContain("Asteroid(", status);
        Put(Host.enemy, 0, 0);
        Host.Do("super");
        // With no supers left no shot leaves, so the new enemy survives.
        Assert.Contains("Enemy(", Host.Do("wait 30"));
    }

    [Fact]
    public void AsteroidsCountAndEveryFifthGrantsASuperUpToTen()
    {
        Put(Host.asteroid, 0, 0);
        Host.Do("fire");
        // One asteroid brings no super yet; the count stays at the starting 1.
        Assert.Contains("Destroyed : 1 | Supers : 1", Host.Do("wait 20"));
        var player = Host.ship.GetComponent<Player>();
        for (int i = 1; i < 4; i++) player.destroyedAste();
        Assert.Contains("Destroyed : 4 | Supers : 1", Host.Status());
        player.destroyedAste();
        Assert.Contains("Destroyed : 5 | Supers : 2", Host.Status());
        for (int i = 5; i < 60; i++) player.destroyedAste();
        // 60 asteroids would give 12 more supers, but the count is capped at 10.
        Assert.Contains("Destroyed : 60 | Supers : 10", Host.Status());
    }

    [Fact]
    public void EveryFifteenthKillRestoresHealthUpToFive()
    {
        LoseHealth(3);
        Put(Host.enemy, 0, 0);
        Host.Do("fire");
        Assert.Contains("Killed : 1 |", Host.Do("wait 20"));
        var player = Host.ship.GetComponent<Player>();
        for (int i = 1; i < 14; i++) player.killedEnemy();
        // Three points lost leave hp2 and the damaged sprite; 14 kills restore nothing.
        Assert.Contains("hp2 | damaged ship", Host.Status());
        player.killedEnemy();
        Assert.Contains("hp3 | ship", Host.Status());
        for (int i = 15; i < 60; i++) player.killedEnemy();
        // 60 kills give four restorations, capped at hp5, and the ship sprite returns.
        Assert.Contains("Killed : 60 | Destroyed : 0 | Supers : 1 | Player | hp5 | ship", Host.Status());
    }

    [Fact]
    public void CreatorSpawnsFromTwoSecondsAtASpawnPoint()
    {
        // After 99 frames, just under two seconds, nothing has spawned, so the status ends with
        // the player alone.
        Assert.EndsWith("ship | Player(0.00,-4.00)", Host.Do("wait 99"));
        // x must be one of the spawn points, y their 4.5.
        Assert.Matches(@"(Enemy|Asteroid)\(-?[0-2]\.[0-9]0,4\.50\)", WaitFor(",4.50)"));
    }

    [Fact]
    public void EnemySwaysAndAsteroidFallsStraight()
    {
        var enemy = Put(Host.enemy, 0, 2);
        var asteroid = Put(Host.asteroid, 1.5f, 2);
        float widest = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Do("wait");
            widest = System.Math.Max(widest, enemy.transform.position.x);
            Assert.InRange(enemy.transform.position.x, -0.31f, 0.31f);
            Assert.Equal(1.5f, asteroid.transform.position.x);
        }
        Assert.True(widest > 0.29f && enemy.transform.position.y < 2 && asteroid.transform.position.y < 2);
    }

    [Fact]
    public void GettingPastOrTouchingTheShipCostsHealth()
    {
        // The first two fall onto the weak point at y -5.5, the last two onto the ship at y -4,
        // since 0.6 apart times 2 is 1.2, under 1 + 1.
        var hits = new[] { (Host.enemy, 2f, -5.2f), (Host.asteroid, 2f, -5.2f), (Host.enemy, 0f, -3.4f), (Host.asteroid, 0f, -3.4f) };
        for (int i = 0; i < hits.Length; i++)
        {
            Put(hits[i].Item1, hits[i].Item2, hits[i].Item3);
            // The damaged sprite shows once HP drops to 2.
            string sprite = i < 2 ? "ship" : "damaged ship";
            Assert.EndsWith($"| hp{4 - i} | {sprite} | Player(0.00,-4.00)", Host.Do("wait"));
        }
    }

    [Fact]
    public void GameEndsAtZeroHealthAndRestarts()
    {
        var data = GameData.controller;
        LoseHealth(5);
        // At hp0 the game stays 14 more frames and changes scene on the 15th.
        Assert.StartsWith("GameScene", Host.Do("wait 14"));
        Assert.Equal("EndScene", Host.Do("wait"));
        Host.Do("restart");
        Assert.Equal("EndScene", Host.Do("wait 48"));
        Assert.StartsWith("GameScene", Host.Do("wait"));
        // The GameData object survives both scene loads, and restarting does not add a second one.
        Assert.Same(data, GameData.controller);
        Assert.Single(Engine.scene, go => go.GetComponent<GameData>() != null);
    }

    [Fact]
    public void ExplosionRemovesItselfAfterHalfASecond()
    {
        Put(Host.enemy, 0, 0);
        Host.Do("fire");
        WaitFor("Explosion(");
        Assert.Contains("Explosion(", Host.Do("wait 25"));
        // Half a second is 25 frames; the explosion is gone on the frame after.
        Assert.DoesNotContain("Explosion(", Host.Do("wait"));
    }
}
