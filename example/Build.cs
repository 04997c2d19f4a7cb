/*
 * Makes and sets up game objects for the scene builders. Make names, tags, parents and places one
 * object. Sprite and Clip return blank assets that carry only a name. Text and Audio add ready
 * components, and Audio also gives an R1_AudioScript its own AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

// Small helpers for the scene builders: objects, components and blank placeholder assets.
public static class Build
{
    public static GameObject Make(string name, Vector3 position = default(Vector3), Transform parent = null, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent);
        g.transform.position = position;
        return g;
    }

    public static Sprite Sprite(string name) { return new Sprite { name = name, texture = new Texture2D { name = name } }; }
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    public static Text Text(GameObject g, string text = "")
    {
        Text t = g.AddComponent<Text>();
        t.text = text;
        return t;
    }

    // An R1_AudioScript with its own AudioSource and blank clips.
    public static R1_AudioScript Audio(GameObject g, params string[] clips)
    {
        R1_AudioScript a = g.AddComponent<R1_AudioScript>();
        a.audioSource = g.AddComponent<AudioSource>();
        a.clip = new AudioClip[clips.Length];
        // clip[i] is a blank clip named by the i-th argument, so the array keeps the order of the
        // names; with no names it is empty.
        for (int i = 0; i < clips.Length; i++) a.clip[i] = Clip(clips[i]);
        return a;
    }
}
