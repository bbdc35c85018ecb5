// A stand-in for the Unity engine's UI, events and scenes, not the engine itself: only the members
// that the game's scripts, the example and the tests call.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Outline : Component
    {
        public Color effectColor;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>Loads the scenes registered with Engine.AddScene; a load takes effect at the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loading = Engine.scenes.FindIndex(s => s.name == sceneName);

        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene
        {
            name = Engine.activeScene < 0 ? null : Engine.scenes[Engine.activeScene].name,
            buildIndex = Engine.activeScene
        };
    }
}
