// Stand-in for Unity's UI and event system: the state the scripts set, and clicks the host invokes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in m_Listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
		public Font font;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class RawImage : MonoBehaviour
	{
		public Texture texture;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// A pointer is over the UI when the host marked its id so.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
		public bool IsPointerOverGameObject(int pointerId) { return Host.OverUI.Contains(pointerId); }
	}
}
