// A plain stand-in for the Unity engine, with only the members that the scripts and the example
// call. It renders and plays nothing: it logs to standard output what a player would see or hear.
// Engine is its frame loop, driven by the host (the example, the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds the scene of a build index when it is loaded; the host sets it.
		public static Action<int> SceneBuilder;
		public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(double at, Action run, MonoBehaviour owner, string method)> waits = new List<(double, Action, MonoBehaviour, string)>();
		static double now;
		static bool building;
		internal static int pendingLevel = -1;

		internal static void Log(string line)
		{
			if (!building)
			{
				Console.WriteLine(line);
			}
		}

		// One frame: a pending scene load, Start on new behaviours, Update, then what is due.
		public static void Step()
		{
			if (pendingLevel >= 0)
			{
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				objects.Clear();
				Behaviours.Clear();
				started.Clear();
				waits.Clear();
				Log("scene " + Application.loadedLevel + " loaded");
				building = true;
				SceneBuilder(Application.loadedLevel);
				building = false;
			}
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (b.enabled && b.gameObject.activeSelf && started.Add(b))
				{
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (b.enabled && b.gameObject.activeSelf)
				{
					Call(b, "Update");
				}
			}
			foreach (var w in waits.Where(w => w.at <= now).OrderBy(w => w.at).ToList())
			{
				waits.Remove(w);
				w.run();
			}
		}

		// Runs the frames of the given seconds at 60 frames a second.
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
			{
				Step();
			}
		}

		internal static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
		}

		internal static void Wait(double seconds, Action run, MonoBehaviour owner = null, string method = null)
		{
			waits.Add((now + seconds, run, owner, method));
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			waits.RemoveAll(w => w.owner == owner && w.method == method);
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Wait((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine));
			}
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (active != value)
			{
				active = value;
				Engine.Log(name + (value ? " shown" : " hidden"));
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.Behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Log("sound " + gameObject.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		// The behaviours that the animator controller attaches to its states, by state name.
		public readonly Dictionary<string, StateMachineBehaviour> states = new Dictionary<string, StateMachineBehaviour>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;

		void Set(string name, object value)
		{
			if (!value.Equals(parameters.GetValueOrDefault(name, value is bool ? (object)false : 0)))
			{
				Engine.Log(gameObject.name + " " + name + " = " + value);
			}
			parameters[name] = value;
		}

		public void SetBool(string name, bool value) { Set(name, value); }
		public void SetInteger(string name, int value) { Set(name, value); }
		public bool GetBool(string name) { return parameters.GetValueOrDefault(name) as bool? ?? false; }
		public int GetInteger(string name) { return parameters.GetValueOrDefault(name) as int? ?? 0; }

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			Engine.Log(gameObject.name + " trigger " + name);
		}

		// Leaves the current state and enters the given one, as a transition of the controller does.
		public void Play(string stateName)
		{
			if (state != null && states.TryGetValue(state, out StateMachineBehaviour exited))
			{
				exited.OnStateExit(this, new AnimatorStateInfo(), 0);
			}
			state = stateName;
			if (states.TryGetValue(state, out StateMachineBehaviour entered))
			{
				entered.OnStateEnter(this, new AnimatorStateInfo(), 0);
			}
		}
	}

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Engine.Log(message.ToString());
		}

		// Calls the method by name once the given seconds of scaled time have passed.
		public void Invoke(string methodName, float time)
		{
			Engine.Wait(time, () => Engine.Call(this, methodName), this, methodName);
		}

		// Drops every Invoke of the method by name that has not run yet.
		public void CancelInvoke(string methodName)
		{
			Engine.Cancel(this, methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Sprite
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	// Saved values, kept in memory; a value read as another type than it was saved gives the default.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
		}

		static void Set(string key, object value)
		{
			if (!value.Equals(values.GetValueOrDefault(key)))
			{
				values[key] = value;
				Engine.Log("PlayerPrefs " + key + " = " + value);
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// The scene is loaded at the start of the next frame.
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Log("open " + url);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace but call nothing in it.
	public static class SceneManager
	{
	}
}
