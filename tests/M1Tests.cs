/*
 * Plays minigame M1 through the Game command driver and through direct calls to the scene's
 * controllers, then checks what the scene shows and counts. Most tests begin in R1's start screen
 * and start M1 with the Ruler's LoadM1 coroutine, as R1's portal does, then move time with wait
 * commands and read objects back by name. Tests that need exact player input replay a recorded
 * command session from a text file next to this source file. Clones are counted by the "(Clone)"
 * suffix that Instantiate adds to their names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Minigame M1 (scene 4), started as R1's portal starts it: the Ruler's LoadM1.
public class M1Tests
{
    /// <summary>
    /// Two seconds in the start screen, then M1 is started and given two seconds to load.
    /// </summary>
    static Game M1()
    {
        Game game = new Game();
        game.Do("wait 2");
        StartM1();
        game.Do("wait 2");
        return game;
    }

    // What R1's portal does at its end.
    static void StartM1()
    {
        // The coroutine is started by its name, and one frame is run so that its first step
        // happens right away.
        GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("LoadM1");
        Host.Frame();
    }

    /// <summary>
    /// Show writes one line about the object to the output, and that last line is returned.
    /// </summary>
    static string Show(Game game, string name) { game.Do("show " + name); return game.Output.Last(); }
    static int Count(string clone) { return Host.Objects.Count(o => o.name == clone + "(Clone)"); }
    static PlayerController Player { get { return GameObject.Find("Player").GetComponent<PlayerController>(); } }
    static SceneController Ruler { get { return GameObject.Find("Ruler").GetComponent<SceneController>(); } }
    static EnemyController Enemy { get { return GameObject.Find("Enemy").GetComponent<EnemyController>(); } }
    static string Counter { get { return GameObject.Find("SantaTextCounter").GetComponent<Text>().text; } }

    /// <summary>
    /// Waits 0.1 s at a time until done is true, and fails once the game time passes the start time
    /// plus most; with most 70 that is at most about 700 steps.
    /// </summary>
    static void WaitFor(Game game, Func<bool> done, float most)
    {
        for (float t = Time.time + most; !done(); game.Do("wait 0.1")) Assert.True(Time.time < t);
    }

    static IEnumerable<string> Session([CallerFilePath] string here = "")
    {
        // CallerFilePath is filled in at compile time with this source file's path, so the session
        // is read from the tests folder and not from the build output folder.
        return File.ReadLines(Path.Combine(Path.GetDirectoryName(here), "M1Session.txt"));
    }

    [Fact]
    public void Job22_InstructionsThenSocksThenAPresentLineAndWavesWhileTheBackgroundScrollsThenTheSunrise()
    {
        Game game = M1();
        game.Do("wait 1");
        Assert.Contains("Drücken Sie f zum Feuern", Show(game, "EndText"));
        float y = GameObject.Find("Background_0").transform.position.y;
        game.Do("wait 0.5");
        // The background moved 35 in 0.5 s, so it scrolls 70 units a second; the check allows a
        // difference in the first decimal place.
        Assert.Equal(y - 35, GameObject.Find("Background_0").transform.position.y, 1);
        game.Do("wait 12.5");
        Assert.Contains("Holen Sie den Highscore!", Show(game, "EndText"));
        // No socks or presents yet during the instructions.
        Assert.Equal(0, Count("Socke") + Count("FragilePresent"));

        game.Do("wait 4");
        GameObject sock = GameObject.Find("Socke(Clone)");
        y = sock.transform.position.y;
        game.Do("wait 1");
        // A sock falls 25 units a second.
        Assert.Equal(y - 25, sock.transform.position.y, 1);
        Assert.Equal(0, Count("FragilePresent"));

        game.Do("wait 24.3");   // the line of ten presents, one a column
        // Ten present columns, each 10 wide, give centres 5, 15, … 95; the x values are sorted
        // before the comparison.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i * 10 + 5f), Host.Objects.Where(o => o.name == "FragilePresent(Clone)").Select(o => o.transform.position.x).OrderBy(x => x));
        game.Do("wait 3");      // then waves of presents with random sprites
        Assert.Contains(Host.Objects, o => o.name == "FragilePresent(Clone)" && o.GetComponent<SpriteRenderer>().sprite.name.StartsWith("Geschenk_"));

        // What EnemyControl does when Santa is next: the bricks pass, the overlays and the black
        // sprites take over, and these turn from black to blue. The first brick stands 0.6 higher,
        // so that at 1.17 a frame its rounded y goes from 1 to -1.
        GameObject.Find("Backstein_0").transform.position += new Vector3(0, 0.6f, 0);
        GameObject.Find("Areas").GetComponent<M1_BackgroundController>().SetChange(true);
        game.Do("wait 12");
        Assert.EndsWith("hidden", Show(game, "Background_0"));
        Assert.DoesNotContain("hidden", Show(game, "Background_1_Overlay"));
        Assert.True(GameObject.Find("BlackSprite_0").GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(GameObject.Find("BlackSprite_1").GetComponent<SpriteRenderer>().color.b, 0.01f, 0.2f);
        // The message shows the time and frame number if no health item has appeared.
        Assert.True(Count("HealthItem") > 0, Time.time + " " + Time.frameCount);
    }

    [Fact]
    public void Job23_ArrowsMoveFFiresAHitCostsAHalfHeadAndAtZeroTheMinigameRestartsWithOneMoreTry()
    {
        Game game = new Game();
        game.Do("wait 2");
        StartM1();
        // The session is replayed up to its marker line, which stops before the win and leaves the
        // lost round and the restart.
        foreach (string line in Session().TakeWhile(l => l != "# the win")) game.Do(line);
        List<string> o = game.Output;
        // Positions and colours are matched against the text of the show lines, as Game writes
        // them.
        Assert.Contains(o, l => l.StartsWith("Player: active at (40.00, 20.00"));
        Assert.Contains(o, l => l.StartsWith("Bolt(Clone): active at (40.00, 70.83"));
        // Head 2 shows a half head as sprite M1_HalberKopf_1 at alpha 0.7.
        Assert.Contains("Head_2: active at (0.00, 0.00, 0.00); image M1_HalberKopf_1 RGBA(1.00, 1.00, 1.00, 0.70)", o);
        Assert.Contains(o, l => l.StartsWith("EndText") && l.Contains("\"Hugh Mans win\" RGBA(1.00, 0.00, 0.00"));
        // The last three lines show the restarted scene: the instructions again, the player back
        // at x 50 and a full head.
        Assert.Contains("Drücken Sie f", o[o.Count - 3]);
        Assert.StartsWith("Player: active at (50.00, 20.00", o[o.Count - 2]);
        Assert.Contains("image M1_Kopf RGBA(1.00, 1.00, 1.00, 1.00)", o.Last());
        Assert.Equal(2, Ruler.m1TryOuts);
    }

    [Fact]
    public void Job24_ReindeerShootAndAreFedThenSantaComesAndWhenHeIsDownHumansWinAndTheOutroLoads()
    {
        Game game = new Game();
        // Set before M1 starts, so that the end text can quote this time.
        Ruler.SetFinishTime("02:13:4");   // what R1's timer hands over
        game.Do("wait 2");
        StartM1();
        foreach (string line in Session()) game.Do(line);
        string all = string.Join("\n", game.Output);
        Assert.Contains("RentierShot(Clone): active", all);
        Assert.Contains("sprite M1_Rentier_Getroffen", all);
        Assert.Contains("Santa(Clone): active at (50.00, 190.00", all);
        Assert.Contains("Komet(Clone): active", all);
        Assert.Contains("SantaBolt(Clone): active", all);
        Assert.Contains("text \"Humans win \n Rätsel gelöst in 02:13:4\n4 Rudolfs gefüttert \n2 Versuche\"", all);
        // Once the outro has loaded, the end text no longer exists.
        Assert.Equal("EndText: not there", game.Output.Last());
        Assert.True(SceneManager.GetSceneByBuildIndex(5).isLoaded);
        Assert.Equal(4, Ruler.reindeerCount);
    }

    [Fact]
    public void Job30_TheMinigameCameraBecomesTheMainCamera()
    {
        Game game = new Game();
        game.Do("wait 2");
        // No main camera is found before the minigame starts.
        Assert.Null(Camera.main);
        StartM1();
        game.Do("wait 2");
        Assert.Same(GameObject.Find("M1_Cam").GetComponent<Camera>(), Camera.main);
    }

    // Heads 0..3: F full, H half (0.7), - gone; any value that is no multiple of 10 keeps the bar.
    [Fact]
    public void LifeBarShowsFullAndHalfHeadsForEachTenAndKeepsOtherValues()
    {
        M1();
        // Each head is worth 20 points and a half head 10, so a multiple of ten v picks bar[v /
        // 10]; for example 30 gives "FH--". Values that are no multiple of ten are mapped to the
        // bar of the previous value in the list: 75 after 80 keeps "FFFF", and 35 after −10, which
        // is clamped to 0, keeps "----".
        string[] bar = { "----", "H---", "F---", "FH--", "FF--", "FFH-", "FFF-", "FFFH", "FFFF" };
        foreach (int v in new[] { 80, 70, 60, 50, 40, 30, 20, 10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 75, -10, 35 })
        {
            Player.lifePoints = v;
            Host.Frame();
            string seen = string.Concat(Enumerable.Range(0, 4).Select(i =>
            {
                Image head = GameObject.Find("Head_" + i).GetComponent<Image>();
                // Head i shows its half head with sprite number 3 − i, so head 0 uses
                // M1_HalberKopf_3.
                return head.color.a == 0 ? '-' : head.color.a == 1 && head.sprite.name == "M1_Kopf" ? 'F' : head.color.a == 0.7f && head.sprite.name == "M1_HalberKopf_" + (3 - i) ? 'H' : '?';
            }));
            Assert.Equal(bar[v == 75 ? 8 : v == 35 ? 0 : Math.Max(v, 0) / 10], seen);
        }
    }

    [Fact]
    public void HealthItemHealsTwentyUpToEightyAndLeavesTheDeadAlone()
    {
        M1();
        GameObject item = Enemy.healthItem;
        // Each pair is life before and expected life after: 50 → 70, 70 → 80 capped, and 80 stays
        // 80; the item is used up even when it heals nothing.
        foreach (int[] c in new[] { new[] { 50, 70 }, new[] { 70, 80 }, new[] { 80, 80 } })
        {
            Player.lifePoints = c[0];
            GameObject heal = UnityEngine.Object.Instantiate(item, Player.transform.position, Quaternion.Euler(0, 0, 0));
            Host.Frame();
            // Two frames let the spawned item be noticed by its overlap with the player.
            Host.Frame();
            Assert.Equal(c[1], Player.lifePoints);
            Assert.True(heal == null);
        }
        Assert.True(GameObject.Find("DonnyPickUpLife").GetComponent<AudioSource>().isPlaying);
        Player.lifePoints = 0;
        Player.dead = true;
        GameObject left = UnityEngine.Object.Instantiate(item, Player.transform.position, Quaternion.Euler(0, 0, 0));
        Host.Frame();
        Host.Frame();
        Assert.Equal(0, Player.lifePoints);
        // A dead player leaves the health item where it lies.
        Assert.False(left == null);
    }

    // The countdown grows 5 s for a reindeer fed while it runs, not before; each reindeer counts
    // once; after it, no reindeer comes back, Santa comes once, and when he is down none follows,
    // the player is unbreakable and the outro starts.
    [Fact]
    public void ReindeerCountOnceDelaySantaOnlyDuringTheCountdownThenSantaAloneEndsTheMinigame()
    {
        Game game = M1();
        // High enough that no hit in this long test can kill the player.
        Player.lifePoints = 10000;
        // Called before the countdown runs, so it adds nothing and the counter first shows 39.
        Enemy.IncreaseTime();
        WaitFor(game, () => GameObject.Find("SantaTextCounter").GetComponent<Text>().enabled, 70);
        Assert.Equal("39", Counter);

        WaitFor(game, () => Count("RentierShot") > 0, 20);
        GameObject reindeer = GameObject.Find("Rentier(Clone)");
        int before = int.Parse(Counter);
        reindeer.GetComponent<M1_RentierController>().lifePoints = 0;
        game.Do("wait 3");
        Assert.True(reindeer == null);
        Assert.Equal(1, Ruler.destroyedReindeers);
        // The fed reindeer adds 5 s, and the 3 s waited take 3 off: before + 2.
        Assert.Equal(before + 5 - 3, int.Parse(Counter));

        WaitFor(game, () => Enemy.GetSanta(), 60);
        game.Do("wait 3");
        // After the countdown one reindeer is present; once it is fed, Santa comes and no reindeer
        // follows.
        Assert.Equal(1, Count("Rentier"));
        GameObject.Find("Rentier(Clone)").GetComponent<M1_RentierController>().lifePoints = 0;
        WaitFor(game, () => Count("Santa") > 0, 20);
        Assert.Equal(0, Count("Rentier"));
        Assert.Equal(2, Ruler.destroyedReindeers);

        GameObject santa = GameObject.Find("Santa(Clone)");
        santa.GetComponent<M1_SantaController>().lifePoints = 0;
        WaitFor(game, () => santa == null, 10);
        game.Do("wait 4");
        Assert.Equal(0, Count("Santa") + Count("Rentier"));
        // The music faded out, stopped, and its volume is back for the next Play.
        AudioSource music = GameObject.Find("Areas").GetComponent<R1_AudioScript>().audioSource;
        Assert.False(music.isPlaying);
        Assert.Equal(1, music.volume);
        int life = Player.lifePoints;
        // The player is unbreakable by now, so a comet dropped onto him costs nothing.
        UnityEngine.Object.Instantiate(Enemy.comet, Player.transform.position, Quaternion.Euler(0, 0, 0));
        game.Do("wait 0.1");
        Assert.Equal(life, Player.lifePoints);
        Assert.StartsWith("Humans win", GameObject.Find("EndText").GetComponent<Text>().text);
        game.Do("wait 6");
        Assert.True(SceneManager.GetSceneByBuildIndex(5).isLoaded);
        Assert.Equal(2, Ruler.reindeerCount);
    }

    [Fact]
    public void EachLostMinigameRestartsTheSceneWithOneMoreTryAndNoReindeerFed()
    {
        Game game = M1();
        for (int tries = 2; tries <= 3; tries++)
        {
            // Reindeer counts and life are set by hand each round; a sock spawned on the player
            // costs ten and kills him.
            Ruler.destroyedReindeers = 3;
            Player.lifePoints = 10;
            UnityEngine.Object.Instantiate(Enemy.socke, Player.transform.position, Quaternion.Euler(0, 0, 0));
            game.Do("wait 0.1");
            Assert.Contains("Hugh Mans win", Show(game, "EndText"));
            game.Do("wait 7");
            Assert.Equal(tries, Ruler.m1TryOuts);
            // The restart clears the fed reindeer, keeps a single Player and gives back 80 life.
            Assert.Equal(0, Ruler.destroyedReindeers);
            Assert.Single(Host.Objects, o => o.name == "Player");
            Assert.Equal(80, Player.lifePoints);
        }
    }
}
