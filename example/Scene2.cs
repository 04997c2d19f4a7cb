using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    // Scene 2, the intro: the movie with its sound, and the story typed over it. Escape skips.
    static void Scene2()
    {
        Story("IntroMovie", "IntroSound", 45f, true);
    }

    // The movie (PlayMovie, its sound) and the typed text (TextAppear, its typing sound) of the
    // intro or the outro; after duration seconds the next scene loads.
    static void Story(string movie, string sound, float duration, bool intro)
    {
        GameObject text = Build.Make("StoryText");
        TextAppear appear = text.AddComponent<TextAppear>();
        appear.textComp = Build.Text(text);
        text.AddComponent<AudioSource>();
        appear.typeSound1 = Build.Clip("Type1");
        appear.typeSound2 = Build.Clip("Type2");
        appear.mixer = new AudioMixer { name = "Master" };
        appear.letterPause = 0.05f;
        appear.intro = intro;

        GameObject screen = Build.Make("Movie");
        PlayMovie play = screen.AddComponent<PlayMovie>();
        play.movie = new MovieTexture { name = movie };
        play.soAudio = screen.AddComponent<AudioSource>();
        play.soAudio.clip = Build.Clip(sound);
        play.duration = duration;
        play.text = appear;
        play.outro = !intro;
        appear.movie = play;
    }
}
