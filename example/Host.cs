// The host's part, as a scene file and Unity's inspector would do it: blank objects, blank
// sprites, palettes, and behaviours whose unset object fields get blank objects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>A blank UI object (Image with a blank sprite, Animator, Text, Button).</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<Image>().sprite = Sprite.Blank(name);
		g.AddComponent<Animator>();
		g.AddComponent<Text>();
		g.AddComponent<Button>();
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>A blank object with the behaviour, its unset fields wired.</summary>
	public static T Add<T>(string name) where T : MonoBehaviour, new()
	{
		T b = Obj(name).AddComponent<T>();
		Wire(b);
		return b;
	}

	/// <summary>Gives each unset GameObject or component field a blank child object of its own.</summary>
	public static void Wire(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(b) != null) continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject)) f.SetValue(b, Obj(f.Name, b.gameObject));
			else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
			{
				GameObject g = Obj(f.Name, b.gameObject);
				object c = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(t).Invoke(g, null)
					?? typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
				f.SetValue(b, c);
			}
		}
	}

	/// <summary>n blank objects under parent, named by their index, as a panel's buttons are.</summary>
	public static GameObject[] Objs(int n, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject[] objs = new GameObject[n];
		for (int i = 0; i < n; i++) objs[i] = Obj(i.ToString(), parent, x, y);
		return objs;
	}

	public static Sprite[] Sprites(string name, int n)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++) sprites[i] = Sprite.Blank(name + i, 1 + i * 0.1f, 1);
		return sprites;
	}

	public static Color[] Colors(int n)
	{
		Color[] colors = new Color[n];
		for (int i = 0; i < n; i++) colors[i] = new Color(i / (float)n, 1 - i / (float)n, 0.5f);
		return colors;
	}

	/// <summary>The "SettingPanel" of every scene.</summary>
	public static SettingsManager SettingPanel()
	{
		SettingsManager settings = Add<SettingsManager>("SettingPanel");
		settings.btnSprs = Sprites("SettingIcon", 4);
		return settings;
	}

	/// <summary>The persistent AudioManager, tagged Player, with its sources and clips.</summary>
	public static AudioManager Audio()
	{
		AudioManager audio = Add<AudioManager>("AudioManager");
		audio.tag = "Player";
		audio.BGMClips = new[] { new AudioClip("Bgm0"), new AudioClip("Bgm1") };
		audio.clips = new[] { new AudioClip("Click"), new AudioClip("Special") };
		audio.particleClips = new AudioClip[12];
		for (int i = 0; i < 12; i++) audio.particleClips[i] = new AudioClip("Particle" + i);
		return audio;
	}

	/// <summary>Drags obj onto target as the EventTrigger would: begin, the mouse at target, drag, drop.</summary>
	public static void Drag(GameObject obj, GameObject target, Action<GameObject> begin, Action drag, Action end)
	{
		begin(obj);
		Input.mousePosition = target.transform.position;
		drag();
		end();
	}
}
