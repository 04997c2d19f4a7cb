// A plain stand-in for the Unity engine, not the engine: assets, renderers, camera, animation,
// sound, time, input and the few static services. Sound, video and drawing keep their state and
// draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Assets: blank placeholders, made by the host with a name.
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture; }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Material : Object { public Texture mainTexture; }

    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public enum FontStyle { Normal, Bold, Italic }

    public enum KeyCode { None, Escape }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own;
        public Material material { get { return own ?? (own = new Material()); } }
        // Plain: the renderer's box is its object's scale around its position.
        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    public class AnimationState { public float speed = 1; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            // Any name gets a state here, made on first use; Unity returns null for a name with no
            // clip.
            get { return states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState(); }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        // Kept within 0..1, as the engine keeps it.
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        float vol = 1;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        // The clip of the last Play or PlayOneShot and its volume scale, so that a run can tell what
        // sounded and how loud.
        public AudioClip lastPlayed { get; private set; }
        public float lastVolumeScale { get; private set; }
        // The playback position in seconds (unscaled, as sound ignores timeScale): Play starts it at 0.
        public float time { get { return isPlaying ? Now - playedAt : isPaused ? pausedAt : 0; } }
        float playedAt, pausedAt;
        static float Now { get { return Time.frameCount * Host.FrameStep; } }

        public void Play() { isPlaying = true; isPaused = false; lastPlayed = clip; lastVolumeScale = 1; playedAt = Now; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { pausedAt = time; isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; playedAt = Now - pausedAt; } }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; lastVolumeScale = 1; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; lastVolumeScale = volumeScale; }
    }

    // A pinhole looking along +z from its position.
    public class Camera : Behaviour
    {
        const float Focal = 1000f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.Objects)
                    if (g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 o = transform.position;
            // Ignores the camera's rotation and field of view and uses the fixed focal length,
            // where Unity uses both.
            return new Vector3(o.x + (p.x - Screen.width / 2f) * p.z / Focal, o.y + (p.y - Screen.height / 2f) * p.z / Focal, o.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 d = w - transform.position;
            return new Vector3(Screen.width / 2f + d.x * Focal / d.z, Screen.height / 2f + d.y * Focal / d.z, d.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080; Unity reports the size of the actual window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Cursor { public static bool visible = true; }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        // What the last DrawTexture call drew, so that a run can read the overlay.
        public static Texture drawn { get; private set; }
        public static void DrawTexture(Rect position, Texture image) { drawn = image; }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises the flag that Host.Run stops on; Unity closes the player.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception e) { Host.Log(e.GetType().Name + ": " + e.Message); }
        /// <summary>
        /// Empty here; Unity draws the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;

        internal static void Reset() { time = deltaTime = fixedTime = 0; frameCount = 0; timeScale = 1; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            // fixedTime moves by each frame's scaled step here; in Unity it advances in
            // fixedDeltaTime steps.
            fixedTime += deltaTime;
        }
    }

    // Answers from what the host set for this frame, by name ("left", "space", "f", "escape").
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); }
        internal static void Press(string key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(string key) { if (held.Remove(key)) up.Add(key); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }

        static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }

        /// <summary>
        /// An unknown name just gives false here; Unity throws an ArgumentException for a key name
        /// it does not know.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
    }
}
