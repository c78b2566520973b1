// Stand-in for Unity's UI module (UnityEngine.UI): a button's click event and an image's sprite;
// nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
