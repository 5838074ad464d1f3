using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new app: every object ended, the game's statics back at their first values,
/// empty preferences, no ad fill, and no way off this machine.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly (FieldInfo field, object value)[] statics = typeof(GlobalVariables).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToArray();

	protected GameTest()
	{
		Engine.Reset();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		foreach (var (field, value) in statics)
		{
			(value as IList)?.Clear();
			field.SetValue(null, value);
		}
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "unity-standin-tests", "PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		AndroidJavaObject.notifications.Clear();
		NativeAd.fills.Clear();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		Scenes.Register();
	}

	public virtual void Dispose() { Engine.Reset(); }

	/// <summary>A new start: the intro scene with the persistent managers, as the player loads it.</summary>
	protected static void StartApp() { Engine.LoadScene(0); }

	/// <summary>Started, then in the main menu.</summary>
	protected static void StartInMenu()
	{
		StartApp();
		Engine.LoadScene(Engine.SceneIndex("S0_MainMenu"));
	}

	protected const string MenuNativeAdPath = "Diary/CategoriesHolder/8_More Apps/NativeAdHolder";

	/// <summary>Started in the main menu with its categories shown; their native ad.</summary>
	protected static FacebookNativeAd MenuAd()
	{
		StartInMenu();
		Find("Diary/CategoriesHolder").gameObject.SetActive(true);
		return Find(MenuNativeAdPath).GetComponent<FacebookNativeAd>();
	}

	/// <summary>A path from a root object, inactive objects too.</summary>
	protected static Transform Find(string path)
	{
		string[] parts = path.Split('/', 2);
		Transform root = Engine.Roots().First(t => t.name == parts[0]);
		return parts.Length == 1 ? root : root.Find(parts[1]);
	}

	protected static Transform TextDialog { get { return Find("Canvas/PopUps/TextDialogPopup1"); } }

	protected static string DialogText(string part) { return TextDialog.Find("AnimationHolder/" + part + "/Text").GetComponent<Text>().text; }

	protected static void RunUntil(Func<bool> condition, float seconds = 5f) { Assert.True(Engine.RunUntil(condition, seconds)); }
}
