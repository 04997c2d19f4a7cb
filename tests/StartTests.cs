/*
 * Drives the game through text commands such as wait, click, key, enter and exit, sent to a Game
 * harness, then checks the state strings that Game.Show returns and the lines in game.Output.
 * Waits add up within a test, so each expected value depends on every earlier wait in that test.
 * PlayToOutro skips play by calling the Ruler's coroutines and setters directly. That only works
 * once R1 has loaded an object named Ruler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 8, 27 and 29 (start screen, intro, outro, fade, Test script), run as the example runs them.
public class StartTests
{
    /// <summary>
    /// xUnit builds a new StartTests for every test, so each test drives its own Game from the
    /// start screen.
    /// </summary>
    readonly Game game = new Game();

    /// <summary>
    /// Passes each command as the failure message, so a refused command is named in the failure;
    /// tests that expect a refusal call game.Do directly.
    /// </summary>
    void Do(params string[] lines) { foreach (string l in lines) Assert.True(game.Do(l), l); }

    static string Show(string name) { return Game.Show(name); }

    /// <summary>
    /// Looked up on every access, so it finds the Ruler of whichever scene is loaded at that
    /// moment.
    /// </summary>
    static SceneController Ruler { get { return GameObject.Find("Ruler").GetComponent<SceneController>(); } }

    // Start screen, intro skipped, R1, then the end of M1 as the game does it: the Ruler gets the
    // time and the reindeer and loads the outro. Ends 2.3 s into the outro.
    void PlayToOutro(float time, string finish, int reindeer)
    {
        // After 2 s on the start screen, Start is clicked, the intro runs 5 s, Escape skips it,
        // and 4 s lets R1 finish loading.
        Do("wait 2", "click ButtonStartText", "wait 5", "key escape", "wait 4");
        // Started by name, so the string must match a coroutine method on SceneController.
        Ruler.StartCoroutine("LoadM1");
        Do("wait 4");
        // The time and reindeer count must be set before LoadOutro, because the outro and the
        // later start screen show these values.
        Ruler.SetFinishTime(finish);
        Ruler.SetTimeCount(time);
        Ruler.destroyedReindeers = reindeer;
        Ruler.StartCoroutine("LoadOutro");
        Do("wait 4");
    }

    [Fact]
    public void Job1_StartScreenFadesInThenButtonsAndMusicThatRestartsEvery92s()
    {
        Do("wait 1");
        Assert.Contains("0.41)", Show("FadeImage"));
        Assert.EndsWith("not interactable", Show("ButtonStartText"));
        Assert.False(game.Do("click ButtonStartText"));   // takes no click: the music plays on
        Do("wait 1");
        Assert.Contains("-0.01)", Show("FadeImage"));
        foreach (string b in new[] { "ButtonStartText", "ButtonCreditsText", "ButtonExitText" })
            Assert.EndsWith("; interactable", Show(b));
        // At 91 s in total the music reports 91.0 s; two seconds later, at 93 s, it reports 1.0 s,
        // so it restarted at 92 s.
        Do("wait 89");
        Assert.EndsWith("sound playing StartMusic at 91.0 s", Show("Music"));
        Do("wait 2");
        Assert.EndsWith("sound playing StartMusic at 1.0 s", Show("Music"));
    }

    [Fact]
    public void Job2_StartFadesMusicAndScreenOnceThenLoadsIntro()
    {
        // The second click checks that Start runs its fade only once.
        Do("wait 2", "click ButtonStartText", "click ButtonStartText", "wait 1");
        Assert.EndsWith("volume 0.37", Show("Music"));
        Assert.Contains("0.62)", Show("FadeImage"));
        Do("wait 1");
        Assert.Equal("Music: not there", Show("Music"));
        Assert.Contains("movie IntroMovie playing", Show("Movie"));
    }

    [Fact]
    public void Job3_CreditsPanelShowsAndHidesOnClick()
    {
        Do("wait 2");
        Assert.EndsWith(" hidden", Show("CreditsPanel"));
        Do("click ButtonCreditsText");
        Assert.Contains("Kredit", game.Output);
        Assert.EndsWith("image Credits RGBA(1.00, 1.00, 1.00, 1.00)", Show("CreditsPanel"));
        Do("click CreditsPanel");
        Assert.EndsWith(" hidden", Show("CreditsPanel"));
    }

    [Fact]
    public void Job4_MenuTextTakesHoverColourWhileThePointerIsOnIt()
    {
        Do("wait 2", "enter ButtonCreditsText");
        Assert.Contains("text \"Credits\" RGBA(1.00, 0.80, 0.00, 1.00)", Show("ButtonCreditsText"));
        Do("exit ButtonCreditsText");
        Assert.Contains("text \"Credits\" RGBA(1.00, 1.00, 1.00, 1.00)", Show("ButtonCreditsText"));
    }

    [Fact]
    public void Job5_ExitQuits()
    {
        Do("wait 2");
        Assert.False(game.Quit);
        Do("click ButtonExitText");
        Assert.True(game.Quit);
        Assert.Equal("Spiel verlassen sollte funktionieren", game.Output.Last());
    }

    [Fact]
    public void Job6_BetterSecondGameShowsHighscoresAndFadesTheMessage()
    {
        // The first game (300 s, 2 reindeer) sets the scores; the 34 s wait plays the outro
        // through to the start screen.
        PlayToOutro(300, "05:00:0", 2);
        Do("wait 34");
        // The second game is faster and has more reindeer, so it beats both scores.
        PlayToOutro(200, "03:20:0", 3);
        Do("wait 34");
        Assert.Contains("text \"3\"", Show("RudolfsCount"));
        Assert.Contains("text \"03:20:0\"", Show("ZeitCount"));
        foreach (string h in new[] { "RudolfsHighscore", "ZeitHighscore" })
            Assert.Contains("text \"Highscore!\" RGBA(1.00, 1.00, 1.00, 1.00)", Show(h));
        // The Highscore text fades, reaching alpha 0.26 after 4 s, and is empty one second later.
        Do("wait 4");
        foreach (string h in new[] { "RudolfsHighscore", "ZeitHighscore" })
            Assert.Contains("text \"Highscore!\" RGBA(1.00, 1.00, 1.00, 0.26)", Show(h));
        Do("wait 1");
        foreach (string h in new[] { "RudolfsHighscore", "ZeitHighscore" })
            Assert.Contains("text \"\" RGBA(1.00, 1.00, 1.00, 1.00)", Show(h));
    }

    [Fact]
    public void Job7_IntroPlaysTypesWithSoundThenLoadsR1()
    {
        Do("wait 2", "click ButtonStartText", "wait 3");
        Assert.Contains("sound playing IntroSound at 1.3 s; movie IntroMovie playing", Show("Movie"));
        Assert.Contains("text \"Juni 2017: Nicht schon wie\"", Show("StoryText"));
        Assert.Contains("sound playing Type", Show("StoryText"));
        Do("wait 42");
        Assert.Contains("um den Test zu bestehen.\"", Show("StoryText"));
        Do("wait 2");
        Assert.Contains("mixer -", Show("StoryText"));
        Do("wait 4");
        Assert.Equal("StoryText: not there", Show("StoryText"));
        Assert.Contains("-0.01)", Show("FadeImage"));
    }

    // Escape skips to R1 before the movie's time is up, even while the intro still fades in;
    // after it, Escape does nothing. Either way R1 loads once.
    [Theory]
    [InlineData("0.6")]
    [InlineData("44.5")]
    [InlineData("45.5")]
    public void Job7_EscapeOrTimeLoadsR1Once(string at)
    {
        // With at = 0.6, Escape comes 2.3 s after the click. With 44.5 it comes 46.2 s after, and
        // with 45.5 at 47.2 s, which is past the intro's time.
        Do("wait 2", "click ButtonStartText", "wait 1.7", "wait " + at, "key escape");
        Assert.Contains("mixer -", Show("StoryText"));
        Do("wait 5");
        Assert.Equal("Movie: not there", Show("Movie"));
        // Exactly one Raum object shows that Escape and the timer did not both load R1.
        Assert.Single(Host.Objects, o => o.name == "Raum");
        Assert.Contains("-0.01)", Show("FadeImage"));
    }

    [Fact]
    public void Job8_OutroTypesTheEndThenStartScreenWithHighscores()
    {
        PlayToOutro(300, "05:00:0", 2);
        Assert.Contains("movie OutroMovie playing", Show("Movie"));
        Assert.Contains("text \" Donny konnte den Test erfolgreich bestehen un\"", Show("StoryText"));
        Assert.Contains("sound playing Type", Show("StoryText"));
        Do("wait 31");
        Assert.Contains("von einem Weltaal gefressen.\"", Show("StoryText"));
        Do("wait 3");
        Assert.Equal("StoryText: not there", Show("StoryText"));
        Assert.EndsWith("; interactable", Show("ButtonStartText"));
        Assert.Contains("text \"Rentiere\" RGBA(1.00, 1.00, 1.00, 1.00)", Show("Rudolfs"));
        Assert.Contains("text \"2\" RGBA(1.00, 1.00, 1.00, 1.00)", Show("RudolfsCount"));
        Assert.Contains("text \"05:00:0\" RGBA(1.00, 1.00, 1.00, 1.00)", Show("ZeitCount"));
    }

    [Fact]
    public void Job27_FadeTextureGoesFromOpaqueToClearAfterALoad()
    {
        Do("wait 0.1");
        // At 0.1 s the fade texture is still nearly opaque.
        Assert.EndsWith("draws Black alpha 0.98", Show("Fading"));
        Do("wait 5");
        Assert.EndsWith("draws Black alpha 0.00", Show("Fading"));
    }

    [Fact]
    public void Job29_TestScriptCountsToFourOneASecond()
    {
        Do("wait 2.5");
        // Only the counter writes one-character lines. After 2.5 s it has written 0, 1 and 2.
        Assert.Equal(new[] { "0", "1", "2" }, game.Output.Where(l => l.Length == 1));
        Do("wait 3");
        // At 5.5 s there are five values and no more, so the count stops at 4.
        Assert.Equal(new[] { "0", "1", "2", "3", "4" }, game.Output.Where(l => l.Length == 1));
    }
}
