// Stand-in for Unity's UI, events and event system (Unity is not on these machines): texts, images, buttons
// whose clicks the engine's host invokes, and the object selected by the last click.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite, overrideSprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Canvas : Component { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        /// <summary>The button last clicked; null after a tap on nothing.</summary>
        public GameObject currentSelectedGameObject;

        public static EventSystem current => Object.FindObjectOfType<EventSystem>();
    }
}
