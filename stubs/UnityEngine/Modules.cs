// A plain stand-in for the Unity engine, not the engine: the UI, event, scene and audio mixer
// types that the scripts in src/ use. The GUI draws nothing; it keeps its state.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public FontStyle fontStyle;
        public int fontSize = 14;
    }

    public class Image : Graphic { public Sprite sprite; }

    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public struct RaycastResult { public Vector3 worldPosition; }

    public class PointerEventData : BaseEventData { public RaycastResult pointerCurrentRaycast; }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Host.SceneName(buildIndex); } }
        public bool isLoaded { get { return Host.loaded.Contains(buildIndex); } }
    }

    // Scenes are built by the builders that the host registered, by build index.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            // The mode is not passed on, so Single loads the same way as Additive here, while in
            // Unity Single closes the scenes already loaded.
            return Host.LoadScene(sceneBuildIndex);
        }

        public static bool UnloadScene(int sceneBuildIndex)
        {
            bool was = Host.loaded.Contains(sceneBuildIndex);
            Host.UnloadScene(sceneBuildIndex);
            return was;
        }

        public static Scene GetSceneByBuildIndex(int buildIndex) { return new Scene { buildIndex = buildIndex }; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.active }; }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Host.active = scene.buildIndex;
            return true;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// This always returns true, unlike Unity, which returns false when the mixer exposes no
        /// parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
