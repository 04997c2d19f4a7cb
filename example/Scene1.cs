using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Scene 1, the start screen: music, three menu texts that are buttons, the credits panel and
    // the highscore labels that SceneController.CheckStats fills.
    static void Scene1()
    {
        GameObject music = Build.Make("Music");
        Build.Audio(music, "StartMusic");
        music.AddComponent<StartScreen_MusicScript>();

        GameObject panel = Build.Make("CreditsPanel");
        panel.AddComponent<Image>().sprite = Build.Sprite("Credits");
        panel.AddComponent<Start_CreditsScreenScript>();
        Game.Wire("CreditsPanel", click: "Start_CreditsScreenScript.OnClick");

        MenuText("ButtonStartText", "Start").AddComponent<Start_Button>();
        Game.Wire("ButtonStartText", click: "Start_Button.OnClick");

        MenuText("ButtonCreditsText", "Credits").AddComponent<Start_Credits>().panel = panel;
        Game.Wire("ButtonCreditsText", click: "Start_Credits.OnClick");

        // The Exit button's handler is PauseGame.ConfirmExit; the start screen has no pause panel,
        // so this PauseGame is disabled and only answers the button.
        MenuText("ButtonExitText", "Beenden").AddComponent<PauseGame>().enabled = false;
        Game.Wire("ButtonExitText", click: "PauseGame.ConfirmExit");

        // Highscores: hidden until a game has been finished.
        Label("Rudolfs", "Rentiere", false);
        Label("RudolfsCount", "", false);
        Label("RudolfsHighscore", "", true);
        Label("Zeit", "Zeit", false);
        Label("ZeitCount", "", false);
        Label("ZeitHighscore", "", true);
    }

    // A menu text with its Button (interactable once the start screen has faded in) and hover colours.
    static GameObject MenuText(string name, string text)
    {
        GameObject g = Build.Make(name);
        Text t = Build.Text(g, text);
        g.AddComponent<Button>().interactable = false;
        ButtonMouseHover hover = g.AddComponent<ButtonMouseHover>();
        hover.text = t;
        hover.StandardColour = Color.white;
        hover.hoverColour = new Color(1f, 0.8f, 0f, 1f);
        return g;
    }

    static void Label(string name, string text, bool shown)
    {
        Build.Text(Build.Make(name), text).enabled = shown;
    }
}
