// Stand-in for the Unity engine: the UI components and the button's click event.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        /// <summary>
        /// Runs only the listeners added in code; Unity also runs those set in the Inspector.
        /// </summary>
        public void Invoke() { listeners.ForEach(call => call()); }
    }
}
