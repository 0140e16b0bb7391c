// Stand-in for the Unity engine's UI, events, event system, scene manager and navigation agent
// (not the engine itself). Nothing is drawn: the host prints the texts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToList())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToList())
				call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite, overrideSprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		float current;

		/// <summary>Clamped to the range; a change fires onValueChanged.</summary>
		public float value
		{
			get => current;
			set
			{
				value = Mathf.Clamp(value, minValue, maxValue);
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public enum EventTriggerType
	{
		Select = 9
	}

	public class EventTrigger : Behaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void OnSelect(BaseEventData eventData)
		{
			foreach (Entry e in triggers.Where(e => e.eventID == EventTriggerType.Select))
				e.callback.Invoke(eventData);
		}
	}

	/// <summary>Keeps the selection. Up or Left selects the previous active Selectable in hierarchy order,
	/// Down or Right the next; Left and Right move a selected Slider a tenth of its range.</summary>
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() => current = this;

		public void SetSelectedGameObject(GameObject selected)
		{
			// Unlike Unity, a null argument throws here instead of clearing the selection, the old
			// selection gets no deselect event, and only EventTrigger components hear OnSelect.
			currentSelectedGameObject = selected;
			foreach (EventTrigger t in selected.components.OfType<EventTrigger>())
				t.OnSelect(new BaseEventData());
		}

		void Update()
		{
			bool back = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow);
			bool on = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow);
			if (!back && !on || currentSelectedGameObject == null)
				return;
			int step = back ? -1 : 1;
			UI.Slider slider = currentSelectedGameObject.GetComponent<UI.Slider>();
			if (slider != null && (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)))
			{
				slider.value += step * (slider.maxValue - slider.minValue) / 10;
				return;
			}
			List<GameObject> all = Engine.Hierarchy().Where(g => g.activeInHierarchy && g.GetComponent<UI.Selectable>() != null).ToList();
			int next = all.IndexOf(currentSelectedGameObject) + step;
			if (next >= 0 && next < all.Count)
				SetSelectedGameObject(all[next]);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>LoadScene swaps scenes at the end of the frame; LoadSceneAsync after 0.5 s of real time.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.Schedule(sceneName, 0);
		/// <summary>
		/// This returns void, where Unity returns an AsyncOperation to poll or to hold back
		/// activation.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) => Engine.Schedule(sceneName, 0.5);
		public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	/// <summary>The ground is flat at height 0.</summary>
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// This always succeeds and ignores maxDistance and areaMask, where Unity returns false
			// when no navmesh point lies within maxDistance.
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return true;
		}
	}

	/// <summary>Moves its object straight to the destination at its speed, on the ground.</summary>
	public class NavMeshAgent : Behaviour
	{
		/// <summary>
		/// acceleration is never read and velocity is never updated here, so the agent moves at
		/// constant speed from a standstill; Unity's agent accelerates and reports its velocity.
		/// </summary>
		public float speed = 3.5f, acceleration = 8f;
		public Vector3 velocity;
		public Vector3 destination { get; private set; }
		bool stopped, hasPath;

		public void SetDestination(Vector3 target)
		{
			destination = new Vector3(target.x, 0, target.z);
			hasPath = true;
		}

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;
		Vector3 Ground => new Vector3(transform.position.x, 0, transform.position.z);
		public float remainingDistance => hasPath ? Vector3.Distance(Ground, destination) : 0f;
		public Vector3 desiredVelocity => stopped || !hasPath ? Vector3.zero : (destination - Ground).normalized * speed;

		void Update()
		{
			if (!stopped && hasPath)
				transform.position = Vector3.MoveTowards(Ground, destination, speed * Time.deltaTime);
		}
	}
}
