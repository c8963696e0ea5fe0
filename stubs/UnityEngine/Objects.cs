// Stand-in for the Unity engine: scene objects, components and behaviours, with only the members
// that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// A destroyed object still converts to true here, unlike Unity, where a destroyed object
		/// converts to false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).Concat<Object>(Texture.loaded).OfType<T>().ToArray();
		}

		/// <summary>
		/// Only a texture is removed here, from the list that FindObjectsOfType searches. Any other
		/// object stays, unlike Unity, which also destroys game objects and components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Texture.loaded.Remove(obj as Texture);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Send(component, "Awake");
			Engine.Send(component, "OnEnable");
			return component;
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.activeSelf && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		class Routine
		{
			public IEnumerator body;
			public Func<bool> ready;
		}

		internal bool started;
		List<Routine> routines = new List<Routine>();

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}

		public void StartCoroutine(IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			if (Next(routine))
			{
				routines.Add(routine);
			}
		}

		internal void RunCoroutines()
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.ready() && !Next(routine))
				{
					routines.Remove(routine);
				}
			}
		}

		// Runs the coroutine to its next yield, and sets what it waits for: a frame, game time or a download.
		static bool Next(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			if (routine.body.Current is WWW www)
			{
				routine.ready = () => www.isDone;
			}
			else if (routine.body.Current is WaitForSeconds wait)
			{
				float until = Time.time + wait.seconds;
				routine.ready = () => Time.time >= until;
			}
			else
			{
				int frame = Engine.frame;
				routine.ready = () => Engine.frame > frame;
			}
			return true;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public float startWidth { get; private set; }
		public int positionCount { get { return positions.Length; } }

		/// <summary>
		/// The end width is ignored in this stub, unlike Unity, whose SetWidth sets the end width
		/// too.
		/// </summary>
		public void SetWidth(float start, float end)
		{
			startWidth = start;
		}

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class AudioSource : Component
	{
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
