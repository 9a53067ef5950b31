/*
 * Runs the game's scene as a text program. Start hands Build to Engine as its scene builder and
 * loads the scene, and each later scene load calls Build again. Build puts inactive templates
 * under a "Prefabs" root, then makes the live objects and keeps some of them in static fields.
 * Main feeds each typed line to Run, which sets the mouse, queues a press or steps frames of 1/60
 * s, then answers with the status line from Show. Show reads those static fields, so Start must
 * have run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene from its scripts, runs its frames on typed commands and
/// prints what the screen shows.
/// </summary>
public static class Game
{
    /// <summary>
    /// Build assigns these again on every scene load, so after a reload they point at the new
    /// scene's objects.
    /// </summary>
    public static GameObject keeper;
    public static GameObject player;
    public static GameObject generator;
    public static GameObject timer;
    public static GameObject counter;
    public static GameObject gameOverText;
    public static GameObject sceneController;
    public static GameObject bgm;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends at the end of input, or once Engine.quit is set (Application.Quit sets
        // it), even in the middle of a run of frames.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Start()
    {
        // The builder must be set before Load, which calls it straight away. Clearing quit lets
        // Start begin a fresh session after an earlier one quit.
        Engine.sceneBuilder = Build;
        Engine.quit = false;
        Engine.Load("Game");
    }

    public static string Run(string command)
    {
        // Empty entries are dropped, so "wait  2" with two spaces still splits into two words.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0;
        float y = 0;
        // Both numbers must parse; "mouse 1 a" fails every branch and falls through to "unknown
        // command".
        if (words.Length == 3 && words[0] == "mouse" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
        {
            // No frame runs here, so the reply still shows the ship where it was; the move takes
            // effect during the next wait.
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (words.Length == 2 && words[0] == "press")
        {
            // The press only reaches the game in the first frame of the next wait, when
            // Input.NextFrame moves it into the set of keys down.
            Input.Press(words[1]);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out x))
        {
            // Seconds are turned into whole frames: "wait 0.1" gives round(6.0) = 6 frames, "wait
            // 0.017" gives round(1.02) = 1, and "wait 0.005" gives 0, so no frame runs.
            for (int frame = (int)Math.Round(x * 60); frame > 0 && !Engine.quit; frame--)
            {
                Engine.Frame(1 / 60f);
            }
        }
        else
        {
            // An unknown command returns without a status line.
            return "unknown command: " + command;
        }
        return Show();
    }

    public static string Show()
    {
        // The timer and counter texts sit on child objects named "Text" (see Build), which is why
        // the lookup goes through the children.
        string line = timer.GetComponentInChildren<Text>().text + "  " + counter.GetComponentInChildren<Text>().text;
        line += "  wave " + generator.GetComponent<EnemyGenerator>().wave;
        // The x is rounded to a whole number, so 99.6 prints as "100". "gone" covers a ship that
        // is inactive or destroyed.
        line += "  ship " + (player.activeInHierarchy ? player.transform.position.x.ToString("0") : "gone");
        // Positions puts a space before each entry, so an empty list prints as just "enemies" or
        // "bullets".
        line += "  enemies" + Positions("Enemy") + "  bullets" + Positions("Bullet");
        AudioSource music = bgm.GetComponent<AudioSource>();
        // lastOneShot keeps the last clip ever played on the keeper's source, so "se" shows that
        // sound until the scene reloads.
        AudioClip sound = keeper.GetComponent<AudioSource>().lastOneShot;
        line += "  music " + (music.isPlaying ? music.clip.name : "none") + "  se " + (sound != null ? sound.name : "none");
        line += "  window " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed");
        line += "  cursor " + (Cursor.visible ? "shown" : "hidden");
        // Both of these objects start inactive in Build, so their text only appears once something
        // switches them on.
        foreach (GameObject shown in new GameObject[] { gameOverText, sceneController })
        {
            if (shown.activeInHierarchy)
            {
                line += "  " + shown.GetComponent<Text>().text;
            }
        }
        return line;
    }

    /// <summary>
    /// Gives x and z (not y) of each active object with the tag, in Engine.objects order; an enemy
    /// at (12.4, 0, 55.6) gives " (12,56)".
    /// </summary>
    static string Positions(string tag)
    {
        string positions = "";
        foreach (GameObject gameObject in Engine.objects)
        {
            if (gameObject.tag == tag && gameObject.activeInHierarchy)
            {
                positions += " (" + gameObject.transform.position.x.ToString("0") + "," + gameObject.transform.position.z.ToString("0") + ")";
            }
        }
        return positions;
    }

    static void Build(string sceneName)
    {
        // The root is switched off, so every template under it is inactive in the hierarchy and
        // neither updates nor collides. Its children keep their own active flag, so clones, which
        // Instantiate detaches from the root, start active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject enemyDeath = Child(prefabs, "EnemyDeath", true);
        enemyDeath.AddComponent<Destroy>().destroyTime = 1f;
        GameObject playerDeath = Child(prefabs, "PlayerDeath", true);
        playerDeath.AddComponent<Destroy>().destroyTime = 1f;
        GameObject explosion = Child(prefabs, "Explosion", true);
        ExplosionDelay delay = explosion.AddComponent<ExplosionDelay>();
        delay.delayTime = 0.5f;
        explosion.AddComponent<Destroy>().destroyTime = 1.5f;
        // The two explosion parts start switched off, and each clone's parts stay off until some
        // script turns them on.
        delay.collision = Child(explosion, "collision", false);
        delay.collision.AddComponent<ExplosionCollision>().explosionSpeed = 0.2f;
        delay.collision.AddComponent<BoxCollider>().size = new Vector3(30, 30, 30);
        delay.explosion = Child(explosion, "explosion", false);

        GameObject[] bullets = new GameObject[5];
        GameObject[] enemies = new GameObject[5];
        // Stats grow with the level: bullet speed 1.5 + 0.5·level runs from 2.0 to 4.0 and bullet
        // box width 2 + 2·level from 4 to 12. Enemy minimum speed 0.2 + 0.05·level runs from 0.25
        // to 0.45, with the maximum 0.15 above it. Index level - 1 maps levels 1–5 to slots 0–4.
        for (int level = 1; level <= 5; level++)
        {
            bullets[level - 1] = Child(prefabs, "Bullet_LV0" + level, true);
            bullets[level - 1].tag = "Bullet";
            bullets[level - 1].AddComponent<Bullet>().bulletSpeed = 1.5f + 0.5f * level;
            bullets[level - 1].AddComponent<BoxCollider>().size = new Vector3(2 + 2 * level, 4, 4);

            enemies[level - 1] = Child(prefabs, "Enemy_LV0" + level, true);
            enemies[level - 1].tag = "Enemy";
            Enemy enemy = enemies[level - 1].AddComponent<Enemy>();
            enemy.deathPrefab = enemyDeath;
            enemy.explosion = explosion;
            enemy.enemySpeedMin = 0.2f + 0.05f * level;
            enemy.enemySpeedMax = enemy.enemySpeedMin + 0.15f;
            // All three looks start active in the template.
            enemy.enemyType01 = Child(enemies[level - 1], "Type01", true);
            enemy.enemyType02 = Child(enemies[level - 1], "Type02", true);
            enemy.enemyType03 = Child(enemies[level - 1], "Type03", true);
            enemies[level - 1].AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
        }

        keeper = new GameObject("GameKeeper");
        GameKeeper gameKeeper = keeper.AddComponent<GameKeeper>();
        keeper.AddComponent<AudioSource>();
        gameKeeper.se01 = new AudioClip { name = "se01" };
        gameKeeper.se02 = new AudioClip { name = "se02" };

        player = new GameObject("Player");
        player.tag = "Player";
        Player ship = player.AddComponent<Player>();
        ship.wave = 1;
        ship.deathPrefab = playerDeath;
        ship.gameKeeper = keeper;
        ship.bullet_LV01 = bullets[0];
        ship.bullet_LV02 = bullets[1];
        ship.bullet_LV03 = bullets[2];
        ship.bullet_LV04 = bullets[3];
        ship.bullet_LV05 = bullets[4];
        player.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);

        // The three spawners differ only in minimum spawn time (1, 1.2, 1.5) and enemyPosition
        // (100, 160, 220). They share a maximum of 2 and the same five enemy templates. The static
        // generator field holds the S spawner, whose wave Show prints.
        generator = Generator("EnemyGenerator_S", 1f, 2f, 100f, enemies);
        WaveCounter waveCounter = new GameObject("WaveCounter").AddComponent<WaveCounter>();
        waveCounter.Player = player;
        // The chained assignment hands the same spawner to both the wave counter and the keeper.
        waveCounter.EnemyGenerator_S = gameKeeper.enemyGenerator_S = generator;
        waveCounter.EnemyGenerator_M = gameKeeper.enemyGenerator_M = Generator("EnemyGenerator_M", 1.2f, 2f, 160f, enemies);
        waveCounter.EnemyGenerator_L = gameKeeper.enemyGenerator_L = Generator("EnemyGenerator_L", 1.5f, 2f, 220f, enemies);
        waveCounter.waveTime = 30f;

        timer = new GameObject("Timer");
        timer.AddComponent<Timer>();
        // The starting texts are eight characters of clock and thirteen zeros.
        Child(timer, "Text", true).AddComponent<Text>().text = "00:00:00";
        counter = new GameObject("Counter");
        counter.AddComponent<Counter>();
        Child(counter, "Text", true).AddComponent<Text>().text = "0000000000000";
        gameOverText = new GameObject("GameOverText");
        gameOverText.AddComponent<Text>().text = "GAME OVER";
        gameOverText.SetActive(false);
        sceneController = new GameObject("SceneController");
        sceneController.AddComponent<SceneController>().sceneName = sceneName;
        sceneController.AddComponent<Text>().text = "Fire1: retry, Cancel: quit";
        sceneController.SetActive(false);
        // The keeper is given the live player object, not a template under Prefabs.
        gameKeeper.playerPrefab = player;
        gameKeeper.gameOverText = gameOverText;
        gameKeeper.sceneController = sceneController;
        gameKeeper.timer = timer;
        gameKeeper.Counter = counter;

        bgm = new GameObject("BGM");
        BGM music = bgm.AddComponent<BGM>();
        bgm.AddComponent<AudioSource>();
        music.bgm01 = new AudioClip { name = "bgm01" };
        music.bgm02 = new AudioClip { name = "bgm02" };
        music.bgm03 = new AudioClip { name = "bgm03" };
        new GameObject("ResolutionChange").AddComponent<ResolutionChange>();

        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 0, 70);
        wall.AddComponent<BulletCollision>();
        wall.AddComponent<BoxCollider>().size = new Vector3(1000, 100, 10);
        GameObject line = new GameObject("GameOverLine");
        line.transform.position = new Vector3(0, 0, -20);
        line.AddComponent<GameOverCollision>().gameKeeper = keeper;
        line.AddComponent<BoxCollider>().size = new Vector3(1000, 100, 2);
        GameObject camera = new GameObject("Main Camera");
        // The tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    static GameObject Child(GameObject parent, string name, bool active)
    {
        GameObject child = new GameObject(name);
        // Setting the parent keeps the child's world position, so a child made here stays at the
        // world origin whatever its parent's position is.
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Makes a spawner that starts at wave 1 with adjust 0.9, the given times and x range, and
    /// enemy templates for levels 1 to 5 taken from slots 0 to 4 of enemies.
    /// </summary>
    static GameObject Generator(string name, float timeMin, float timeMax, float position, GameObject[] enemies)
    {
        GameObject spawner = new GameObject(name);
        EnemyGenerator script = spawner.AddComponent<EnemyGenerator>();
        script.wave = 1;
        script.generateTimeMin = timeMin;
        script.generateTimeMax = timeMax;
        script.adjust = 0.9f;
        script.enemyPosition = position;
        script.enemy_LV01 = enemies[0];
        script.enemy_LV02 = enemies[1];
        script.enemy_LV03 = enemies[2];
        script.enemy_LV04 = enemies[3];
        script.enemy_LV05 = enemies[4];
        return spawner;
    }
}
