// Stand-in for the Unity engine's UI, event system and scene management namespaces.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Built with no arguments here; Unity's BaseEventData constructor takes an EventSystem.
    /// </summary>
    public class BaseEventData
    {
    }
}

namespace UnityEngine.SceneManagement
{
}
