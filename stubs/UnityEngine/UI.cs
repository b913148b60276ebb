// Stands in for Unity's UI: Graphic, Image, Text, CanvasGroup, GridLayoutGroup, Button with its UnityEvent,
// EventSystem (current is the last one enabled), the pointer handler interfaces and PointerEventData.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			listeners.ToList().ForEach(l => l());
		}

		// For Instantiate: listeners on an object of the clone's original call the clone's counterpart.
		internal UnityEvent Remapped(Dictionary<Object, Object> map)
		{
			UnityEvent e = new UnityEvent();
			foreach (UnityAction l in listeners)
			{
				e.listeners.Add(l.Target is Object o && map.TryGetValue(o, out Object m)
					? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, l.Method) : l);
			}
			return e;
		}
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		public Texture mainTexture { get { return sprite == null ? null : sprite.texture; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class GridLayoutGroup : Behaviour
	{
		public int constraintCount = 2;
		public Vector2 cellSize = new Vector2(100, 100), spacing;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; private set; }

		public int pixelDragThreshold = 10;

		static EventSystem()
		{
			Engine.Resetting += () => current = null;
		}

		void OnEnable()
		{
			current = this;
		}
	}

	public class PointerEventData
	{
		/// <summary>
		/// The event system argument is ignored, and no pointer data such as position or button is
		/// kept, unlike Unity's PointerEventData.
		/// </summary>
		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
