// The host's part, as the Unity player does it: it builds the scenes of the build (0 the loading
// splash, 1 the main menu, 2 the fight), runs the frames and takes typed commands in place of taps.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main, the tests and Engine.SceneBuilder all reach the scenes through Build, so a scene built
/// here is the same one a test drives.
/// </summary>
public static class Program
{
	/// <summary>
	/// Names of wired objects that start inactive; every other wired object stays active, since a
	/// new GameObject starts active and SetActive(true) then changes and logs nothing.
	/// </summary>
	static readonly string[] hidden = { "MissionCompletepanel", "MissionFailPanel", "MissionPausePanel", "RevivePanel", "rateUspanel", "FightPanel", "Canvas", "MainCam", "RingCrowd" };
	/// <summary>
	/// Each of these wired objects gets six inactive children named n0 to n5, so GetChild(index)
	/// returns the model for that index, as the tests do with GetChild(1), (2) and (3).
	/// </summary>
	static readonly string[] models = { "PlayerEntrance", "EnemyEntrance", "PlayerFight", "EnemyFight" };

	/// <summary>
	/// Engine.Step calls this with its building flag set, so the shown/hidden lines that setup
	/// causes are not printed; a scene number other than 0, 1 or 2 leaves the scene empty.
	/// </summary>
	public static void Build(int scene)
	{
		if (scene == 0)
		{
			Image bar = new GameObject("LoadingBar").AddComponent<Image>();
			// An Image starts full (fill 1), so the bar is emptied here for the splash to fill it
			// from zero.
			bar.fillAmount = 0;
			new GameObject("LoadingSplash").AddComponent<loadingSplash>().LoadingBar = bar;
		}
		else if (scene == 1)
		{
			new GameObject("MainMenu").AddComponent<MainMenuScripting>();
		}
		else if (scene == 2)
		{
			GameManagerScripting manager = new GameObject("GameManager").AddComponent<GameManagerScripting>();
			// GetFields() with no flags returns public instance and static fields; each one gets a
			// GameObject named after it, but only Image, Text and GameObject fields are assigned,
			// so a field of any other type keeps its value.
			foreach (FieldInfo field in typeof(GameManagerScripting).GetFields())
			{
				GameObject wired = new GameObject(field.Name);
				string n = field.Name;
				if (field.FieldType == typeof(Image))
				{
					field.SetValue(manager, wired.AddComponent<Image>());
				}
				else if (field.FieldType == typeof(Text))
				{
					field.SetValue(manager, wired.AddComponent<Text>());
				}
				else if (field.FieldType == typeof(GameObject))
				{
					field.SetValue(manager, wired);
				}
				// The sound-like names (for example BellSound, TauntShh, any Crowd… name and
				// Victory) get an AudioSource, which the tests read through
				// GetComponent<AudioSource>().isPlaying.
				if (n.Contains("Sound") || n.StartsWith("Taunt") || n.StartsWith("Crowd") || n == "Victory")
				{
					wired.AddComponent<AudioSource>();
				}
				wired.SetActive(!hidden.Contains(n));
				// For a name not in models the condition fails at once and the loop does nothing.
				for (int i = 0; models.Contains(n) && i < 6; i++)
				{
					GameObject model = new GameObject(n + i);
					model.SetActive(false);
					// SetParent only adds the child to the parent's list, so children keep
					// creation order and model n+i sits at GetChild(i).
					model.transform.SetParent(wired.transform);
				}
			}
			// This needs StaminaGlow to be a GameObject field wired above; a test reads the
			// "isGlow" bool from this Animator.
			manager.StaminaGlow.AddComponent<Animator>();
			manager.PStaminaSlider.fillAmount = 0;
			manager.EStaminaSlider.fillAmount = 0;
			// Sixteen distinct sprites, so a test can tell by reference which flag was chosen
			// (Flags[7] for Flagno 7).
			manager.Flags = Enumerable.Range(0, 16).Select(i => new Sprite()).ToArray();
			manager.url = "https://example.com/more-games";
			// FindGameObjectWithTag matches on this tag, and only while the object is active.
			manager.FailCam.tag = "FailCam";
			manager.FailCam.AddComponent<Camera>();
			GameObject player = new GameObject("Player");
			player.AddComponent<PlayerScripting>();
			Animator playerAnimator = player.AddComponent<Animator>();
			// Animator.Play looks up these entries by state name and calls their OnStateExit and
			// OnStateEnter, so "play Player PK" and the tests reach them.
			playerAnimator.states["PK"] = new AB2 { currentAnimation = "PK" };
			playerAnimator.states["T2"] = new AB2 { currentAnimation = "T2" };
			GameObject enemy = new GameObject("Enemy");
			enemy.AddComponent<EnemyScripting>();
			enemy.AddComponent<Animator>().states["T2"] = new AB2 { currentAnimation = "T2" };
		}
	}

	/// <summary>
	/// The builder must be set before the first Step, because LoadLevel only records the pending
	/// index and the Step performs the load; the loop ends when input ends (ReadLine returns null).
	/// </summary>
	public static void Main()
	{
		Engine.SceneBuilder = Build;
		Application.LoadLevel(0);
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				// RemoveEmptyEntries collapses repeated spaces, and a blank line gives an empty
				// array, which Command ignores.
				Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// Reflection calls wrap a thrown exception in TargetInvocationException, so the
				// inner message is printed; one bad command does not end the loop.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// The checks run in order: the wait, load and play keywords, then PlayerPrefs.key, then any
	/// dotted path, and otherwise a public GameManagerScripting method of that name, such as
	/// "Buttons Fight".
	/// </summary>
	static void Command(string[] words)
	{
		if (words.Length == 0)
		{
			return;
		}
		string[] path = words[0].Split('.');
		string value = words.Length > 1 ? words[1] : null;
		if (words[0] == "wait" && value != null)
		{
			// Invariant culture so "0.5" parses the same on every locale; Run rounds seconds × 60,
			// so "wait 0.5" runs 30 frames.
			Engine.Run(float.Parse(value, CultureInfo.InvariantCulture));
		}
		else if (words[0] == "load" && value != null)
		{
			Application.LoadLevel(int.Parse(value));
			// Stepping at once builds the new scene and runs its Start and Update before the next
			// command.
			Engine.Step();
		}
		else if (words[0] == "play" && words.Length == 3)
		{
			// Find only matches active objects, so a hidden or unknown name gives null and the
			// NullReferenceException is reported by Main.
			GameObject.Find(value).GetComponent<Animator>().Play(words[2]);
		}
		else if (path[0] == "PlayerPrefs" && path.Length == 2)
		{
			Prefs(path[1], value);
		}
		else if (path.Length > 1)
		{
			Inspect(path, value);
		}
		else
		{
			// Arguments are passed as strings, so a method whose parameters take another type
			// makes Invoke throw; a null instance makes an instance method call throw too.
			MethodInfo method = typeof(GameManagerScripting).GetMethod(words[0]);
			if (method == null || method.GetParameters().Length != words.Length - 1)
			{
				throw new ArgumentException("no such command or button: " + string.Join(" ", words));
			}
			method.Invoke(GameManagerScripting.instance, words.Skip(1).ToArray());
		}
	}

	/// <summary>
	/// With no value it probes int, then float, then string, using int.MinValue and NaN as markers,
	/// because a value read as another type than it was saved comes back as the default; "5" saves
	/// an int, "0.25" a float, and anything else a string.
	/// </summary>
	static void Prefs(string key, string value)
	{
		if (value == null)
		{
			int i = PlayerPrefs.GetInt(key, int.MinValue);
			float f = PlayerPrefs.GetFloat(key, float.NaN);
			Console.WriteLine(i != int.MinValue ? i.ToString() : !float.IsNaN(f) ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetString(key));
		}
		else if (int.TryParse(value, out int i))
		{
			PlayerPrefs.SetInt(key, i);
		}
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
		{
			PlayerPrefs.SetFloat(key, f);
		}
		else
		{
			PlayerPrefs.SetString(key, value);
		}
	}

	// Type.member[.member…] prints a value, or sets it, as the inspector does: a static member, or
	// a member of the live object of that type.
	static void Inspect(string[] path, string value)
	{
		// First the full name in the scripts' assembly, then a simple-name match among the
		// engine's types, so both "PlayerScripting" and "Time" resolve.
		Type type = typeof(GameManagerScripting).Assembly.GetType(path[0]) ?? typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == path[0]);
		// The first live behaviour of exactly that type, or null for a static class or a type with
		// no live instance, where only static members work.
		object target = Engine.Behaviours.FirstOrDefault(b => b.GetType() == type);
		for (int i = 1; i < path.Length; i++)
		{
			MemberInfo member = type?.GetMember(path[i], BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).FirstOrDefault();
			if (!(member is FieldInfo || member is PropertyInfo))
			{
				throw new ArgumentException("no such type or member: " + string.Join(".", path.Take(i + 1)));
			}
			FieldInfo field = member as FieldInfo;
			PropertyInfo property = member as PropertyInfo;
			// The path walks from member to member: for "PlayerScripting.instance.CHealth",
			// instance yields the live player and CHealth then reads or sets its float.
			type = field?.FieldType ?? property.PropertyType;
			if (i == path.Length - 1 && value != null)
			{
				// Conversion goes from the string, so "50" works for a float, while a type that
				// does not implement IConvertible, such as GameObject, throws.
				object converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				field?.SetValue(target, converted);
				property?.SetValue(target, converted);
				return;
			}
			target = field != null ? field.GetValue(target) : property.GetValue(target);
		}
		// Invariant culture prints floats with a '.' decimal point.
		Console.WriteLine(target == null ? "null" : Convert.ToString(target, CultureInfo.InvariantCulture));
	}
}
