// Stand-in for Unity UI, scene loading, input events and Unity Ads, written for this project: only the
// members that the game's scripts call.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public Sprite sprite; }
    public class RawImage : Behaviour { public Texture texture; }
    public class Slider : Behaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the current frame.</summary>
        public static void LoadSceneAsync(string sceneName) { Frames.sceneToLoad = sceneName; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Whether an ad is ready; only a test sets it otherwise.</summary>
        public static bool ready = true;
        public static bool IsReady() { return ready; }
        public static void Show() { Console.WriteLine("ad shown"); }
    }
}
