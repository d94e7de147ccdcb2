// Stands in for the Unity engine's UI system (UnityEngine.UI, Canvas, UnityEngine.EventSystems),
// only the parts the game uses; written from the game's calls; not the engine's code.
using System;

namespace UnityEngine
{
	public static class Canvas
	{
		/// <summary>
		/// Lays out the texts: each text's height follows its lines (40 characters, 20 units a line).
		/// </summary>
		public static void ForceUpdateCanvases()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				UI.Text text = go.GetComponent<UI.Text>();
				RectTransform rect = go.transform as RectTransform;
				if (text != null && rect != null && go.activeInHierarchy)
				{
					int lines = 0;
					foreach (string line in text.text.Split('\n'))
					{
						lines += 1 + line.Length / 40;
					}
					rect.sizeDelta = new Vector2(rect.sizeDelta.x, lines * 20);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public bool dragging;
		public Vector2 position;
		public Vector2 delta;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Scrollbar : Behaviour
	{
		public float size = 1;
	}

	/// <summary>
	/// Drags move its content.
	/// </summary>
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		public virtual void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			eventData.dragging = true;
		}

		public virtual void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (content != null)
			{
				content.anchoredPosition = content.anchoredPosition + new Vector2(0, eventData.delta.y);
			}
		}

		public virtual void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			eventData.dragging = false;
		}
	}
}
