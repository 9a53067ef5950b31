/*
 * Tests the game through the same typed commands the host takes. xUnit runs the constructor before
 * each test: it seeds Random, reloads the scene through Game.Start and runs one frame so that
 * every script's Start has run. Engine and Game keep their state in static fields, so each test
 * relies on that reload for a fresh scene. The helpers build on each other: Until steps single
 * frames, Aim waits for an enemy and puts the mouse over it, and Kill fires and waits until the
 * counter moves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        // Seeding before the reload makes random draws repeat from run to run, since a seeded
        // System.Random gives a fixed sequence.
        Random.InitState(1);
        Game.Start();
        // With the 3200-wide window the game sets, x 1600 is the screen centre and maps to world x
        // 0 through the stub camera.
        Game.Run("mouse 1600 360");
        // One frame (round(0.017·60) = 1) is enough for StartScripts to call every Start.
        Game.Run("wait 0.017");
    }

    static GameObject[] Tagged(string tag)
    {
        return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    static string Text(GameObject gameObject)
    {
        return gameObject.GetComponentInChildren<Text>().text;
    }

    static EnemyGenerator Generator(string size)
    {
        return GameObject.Find("EnemyGenerator_" + size).GetComponent<EnemyGenerator>();
    }

    /// <summary>
    /// Checks before each frame and gives up after 3600 frames (60 s of game time), so a condition
    /// that never comes true fails the asserts that follow instead of hanging.
    /// </summary>
    static void Until(System.Func<bool> done)
    {
        for (int frame = 0; frame < 3600 && !done(); frame++)
        {
            Game.Run("wait 0.017");
        }
    }

    static GameObject Aim()
    {
        Until(() => Tagged("Enemy").Length > 0);
        GameObject enemy = Tagged("Enemy")[0];
        // Screen x is 1600 plus the world x, so an enemy at x -37.2 gives "mouse 1562.8 360". The
        // ship only moves during the next frame.
        Game.Run("mouse " + (1600 + enemy.transform.position.x) + " 360");
        return enemy;
    }

    static GameObject Kill()
    {
        GameObject enemy = Aim();
        Game.Run("press Fire1");
        // The loop ends on the first kill of any enemy, which need not be the one that was aimed
        // at.
        Until(() => Text(Game.counter) != "0000000000000");
        return enemy;
    }

    [Fact]
    public void MusicPlaysOneOfThreeTracks()
    {
        AudioSource music = Game.bgm.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Contains(music.clip.name, new[] { "bgm01", "bgm02", "bgm03" });
    }

    [Fact]
    public void WindowStartsAt3200By720Windowed()
    {
        Assert.Equal(new[] { 3200, 720 }, new[] { Screen.width, Screen.height });
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void ShipFollowsMouseAlongXWithinBounds()
    {
        // x 1700 is 100 right of the centre. The test expects the ship at world x 100 with y left
        // at 0, and at ±220 for the screen edges.
        Game.Run("mouse 1700 500");
        Game.Run("wait 0.017");
        Assert.Equal(new Vector3(100, 0, 0), Game.player.transform.position);
        Game.Run("mouse 3200 0");
        Game.Run("wait 0.017");
        Assert.Equal(220f, Game.player.transform.position.x);
        Game.Run("mouse 0 0");
        Game.Run("wait 0.017");
        Assert.Equal(-220f, Game.player.transform.position.x);
    }

    [Fact]
    public void ShotFliesAloneUntilTheWallTakesIt()
    {
        // A second press 0.1 s after the first must not add a second bullet while the first one is
        // still flying.
        Game.Run("press Fire1");
        Game.Run("wait 0.1");
        Game.Run("press Fire1");
        Game.Run("wait 0.1");
        Assert.Equal("Bullet_LV01", Assert.Single(Tagged("Bullet")).name);
        Until(() => Tagged("Bullet").Length == 0);
        Assert.True(Game.player.GetComponent<Player>().bulletFlag);
    }

    [Fact]
    public void GeneratorsSpawnEnemiesOnTheirRowComingDown()
    {
        // 2.1 s is longer than the 2 s maximum spawn time that every spawner shares, so each has
        // had time to spawn.
        Game.Run("wait 2.1");
        foreach (string size in new[] { "S", "M", "L" })
        {
            Assert.Equal(55f, Generator(size).transform.position.z);
            Assert.InRange(System.Math.Abs(Generator(size).transform.position.x), 0, Generator(size).enemyPosition);
        }
        GameObject[] enemies = Tagged("Enemy");
        float[] rows = enemies.Select(e => e.transform.position.z).ToArray();
        // One more frame, so that every enemy's z can be compared with the value recorded just
        // before it.
        Game.Run("wait 0.017");
        Assert.True(enemies.Length >= 3);
        for (int i = 0; i < enemies.Length; i++)
        {
            Enemy enemy = enemies[i].GetComponent<Enemy>();
            Assert.Equal("Enemy_LV01", enemies[i].name);
            Assert.Single(new[] { enemy.enemyType01, enemy.enemyType02, enemy.enemyType03 }, look => look.activeInHierarchy);
            Assert.True(enemies[i].transform.position.z < rows[i]);
        }
    }

    [Fact]
    public void ShotThatHitsAnEnemyCountsAKill()
    {
        GameObject enemy = Kill();
        Assert.Equal("0000000000001", Text(Game.counter));
        Assert.False(enemy.activeInHierarchy);
        Assert.Empty(Tagged("Bullet"));
        Assert.True(Game.player.GetComponent<Player>().bulletFlag);
        Assert.Equal("se01", Game.keeper.GetComponent<AudioSource>().lastOneShot.name);
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.NotNull(GameObject.Find("EnemyDeath"));
    }

    [Fact]
    public void ExplosionTakesEnemiesItTouchesThenGoes()
    {
        Kill();
        GameObject explosion = GameObject.Find("Explosion");
        GameObject death = GameObject.Find("EnemyDeath");
        ExplosionDelay delay = explosion.GetComponent<ExplosionDelay>();
        // 0.5 s is 30 frames: the collision part is still off then, and on after 3 more frames.
        Game.Run("wait 0.5");
        Assert.False(delay.collision.activeInHierarchy);
        Game.Run("wait 0.05");
        Assert.True(delay.collision.activeInHierarchy && delay.explosion.activeInHierarchy);
        // A fresh enemy placed inside the explosion should be taken by it as the second kill.
        Object.Instantiate(Generator("S").enemy_LV01, explosion.transform.position, Quaternion.identity);
        Game.Run("wait 0.1");
        Assert.True(delay.collision.transform.position.y > 0);
        Assert.Equal("0000000000002", Text(Game.counter));
        Game.Run("wait 1");
        Assert.False(explosion.activeInHierarchy || death.activeInHierarchy);
    }

    [Fact]
    public void WaveRisesAfterWaveTime()
    {
        // 29.9 s and then 0.2 s more crosses the 30 s waveTime set in Build. The expected times
        // 0.9 and 1.8 are the first wave's 1 and 2, each times 0.9.
        Game.Run("wait 29.9");
        Assert.Equal(1, Generator("S").wave);
        Game.Run("wait 0.2");
        Assert.Equal(2, Game.player.GetComponent<Player>().wave);
        Assert.All(new[] { "S", "M", "L" }, size => Assert.Equal(2, Generator(size).wave));
        Assert.Equal(new[] { 0.9f, 1.8f }, new[] { Generator("S").generateTimeMin, Generator("S").generateTimeMax });
    }

    [Fact]
    public void WaveAboveFiveTakesLevelFiveAndTimesStopNearTheFloor()
    {
        // Five messages take the wave from 1 to 6, above the highest level, 5.
        for (int wave = 1; wave <= 5; wave++)
        {
            GameObject.Find("WaveCounter").SendMessage("NextWave");
        }
        Game.Run("press Fire1");
        Game.Run("wait 0.1");
        Assert.Equal("Bullet_LV05", Assert.Single(Tagged("Bullet")).name);
        Game.Run("wait 1.3");
        Assert.NotEmpty(Tagged("Enemy"));
        Assert.All(Tagged("Enemy"), enemy => Assert.Equal("Enemy_LV05", enemy.name));
        for (int wave = 1; wave <= 40; wave++)
        {
            GameObject.Find("WaveCounter").SendMessage("NextWave");
        }
        // After 40 more waves the test expects both spawn times to sit between 0.045 and 0.05.
        Assert.InRange(Generator("S").generateTimeMin, 0.045f, 0.05f);
        Assert.InRange(Generator("S").generateTimeMax, 0.045f, 0.05f);
    }

    [Fact]
    public void TimerShowsTheTimePlayedAndCarriesTheHour()
    {
        Game.Run("wait 2.5");
        Assert.Equal("00:00:02", Text(Game.timer));
        Timer timer = Game.timer.GetComponent<Timer>();
        // From 59 minutes and 59.99 seconds, a single frame of 1/60 s must carry over to
        // "01:00:00".
        timer.minute = 59;
        timer.seconds = 59.99f;
        Game.Run("wait 0.017");
        Assert.Equal("01:00:00", Text(Game.timer));
    }

    [Fact]
    public void EnemyAtTheLineEndsTheGame()
    {
        // x 0 puts the ship at the left edge, -220, so enemies can reach the line without meeting
        // it.
        Game.Run("mouse 0 0");
        Until(() => Game.gameOverText.activeInHierarchy);
        string time = Text(Game.timer);
        Assert.True(Game.player.activeInHierarchy);
        // An enemy's 10-wide box touches the line's 2-wide box at z -20 once |z + 20|·2 < 12, that
        // is below z -14.
        Assert.All(Tagged("Enemy"), enemy => Assert.True(enemy.transform.position.z > -14));
        Assert.Equal("0000000000000", Text(Game.counter));
        Assert.Equal("se02", Game.keeper.GetComponent<AudioSource>().lastOneShot.name);
        Assert.All(new[] { "S", "M", "L" }, size => Assert.False(Generator(size).generateFlag));
        Assert.False(Game.sceneController.activeInHierarchy);
        // After game over, moving the mouse must neither move the ship nor let the timer run on.
        Game.Run("mouse 1600 0");
        Game.Run("wait 1.1");
        Assert.Equal(-220f, Game.player.transform.position.x);
        Assert.Equal(time, Text(Game.timer));
        Assert.True(Game.sceneController.activeInHierarchy);
    }

    [Fact]
    public void EnemyThatTouchesTheShipEndsTheGame()
    {
        Aim();
        Until(() => !Game.player.activeInHierarchy);
        Assert.NotNull(GameObject.Find("PlayerDeath"));
        Assert.Equal("se02", Game.keeper.GetComponent<AudioSource>().lastOneShot.name);
        Assert.True(Game.gameOverText.activeInHierarchy);
        Game.Run("wait 1.1");
        Assert.True(Game.sceneController.activeInHierarchy);
    }

    [Fact]
    public void FireOrSceneChangeOnTheEndScreenLoadsTheSceneAfresh()
    {
        Kill();
        // Ends the game directly instead of waiting for an enemy to reach the line.
        Game.keeper.SendMessage("GameOver");
        Game.Run("wait 1.1");
        Game.Run("press Fire1");
        Game.Run("wait 0.017");
        Assert.Equal("00:00:00", Text(Game.timer));
        Assert.Equal("0000000000000", Text(Game.counter));
        Assert.False(Game.gameOverText.activeInHierarchy);
        GameObject keeper = Game.keeper;
        Game.sceneController.GetComponent<SceneController>().SceneChange();
        // The scene only reloads at the end of a frame, so one frame must run before the keeper
        // can differ.
        Game.Run("wait 0.017");
        Assert.NotSame(keeper, Game.keeper);
    }

    [Fact]
    public void KeysSwitchFullScreenAndCursorAndEscQuits()
    {
        // Both presses land in the same frame, and a second pair toggles both settings back.
        Game.Run("press f");
        Game.Run("press m");
        Game.Run("wait 0.017");
        Assert.True(Screen.fullScreen);
        Assert.False(Cursor.visible);
        Game.Run("press f");
        Game.Run("press m");
        Game.Run("wait 0.017");
        Assert.False(Screen.fullScreen);
        Assert.True(Cursor.visible);
        Game.Run("press Cancel");
        Game.Run("wait 0.017");
        Assert.True(Engine.quit);
    }
}
