using UnityEngine;
using UnityEngine.UI;

// Registers a builder for each build index; the host loads scene 0 itself.
public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, "Scene0", Scene0);
        Host.RegisterScene(1, "StartScreen", Scene1);
        Host.RegisterScene(2, "Intro", Scene2);
        Host.RegisterScene(3, "R1", Scene3);
        Host.RegisterScene(4, "M1", Scene4);
        Host.RegisterScene(5, "Outro", Scene5);
    }

    // Scene 0: the Ruler, which drives every scene change, the fade overlays and the Test script.
    static void Scene0()
    {
        Build.Make("Ruler").AddComponent<SceneController>();
        GameObject canvas = Build.Make("Canvas_Fade");
        Image fade = Build.Make("FadeImage", parent: canvas.transform).AddComponent<Image>();
        fade.color = new Color(0, 0, 0, 1);
        Build.Make("Fading").AddComponent<Fading>().fadeTexture = new Texture2D { name = "Black" };
        Build.Make("Test").AddComponent<Test>();
    }
}
