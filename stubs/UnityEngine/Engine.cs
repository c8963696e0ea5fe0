// Stand-in for the Unity engine: the host's part, which starts a scene, runs its frames and hands
// the scripts their messages by name, as the engine does.
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static int frame;

		public static void NewScene()
		{
			GameObject.scene.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Time.deltaTime = 0;
			Screen.width = 1920;
			Screen.height = 1080;
			Input.pressed = KeyCode.None;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.RunCoroutines();
			}
			Input.pressed = KeyCode.None;
		}

		// The key counts as pressed during the next frame.
		public static void Press(KeyCode key)
		{
			Input.pressed = key;
		}

		public static void Focus(bool focus)
		{
			Broadcast("OnApplicationFocus", focus);
		}

		static MonoBehaviour[] Behaviours()
		{
			return Object.FindObjectsOfType<MonoBehaviour>();
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				Send(behaviour, message, args);
			}
		}

		internal static object Send(Component target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}
