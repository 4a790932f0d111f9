// Helpers the scene builders use: named UI placeholders, buttons wired to script methods, menus,
// and filling a script's remaining fields with fresh named placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>On a button: the script method a press calls, with its fixed argument if any.</summary>
public class Wire : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public string arg;
}

public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Bar(string name, Transform parent)
	{
		Image i = Ui(name, parent, typeof(Image)).GetComponent<Image>();
		i.type = Image.Type.Filled;
		return i;
	}

	public static Button Button(string name, Transform parent, MonoBehaviour target, string method, string arg = null)
	{
		GameObject go = Ui(name, parent, typeof(Button), typeof(Image));
		Wire(go, target, method, arg);
		return go.GetComponent<Button>();
	}

	public static void Wire(GameObject go, MonoBehaviour target, string method, string arg = null)
	{
		Wire w = go.AddComponent<Wire>();
		w.target = target;
		w.method = method;
		w.arg = arg;
	}

	/// <summary>A panel; animated ones switch an "On" bool and their canvas group, direct ones are shown and hidden.</summary>
	public static Menu Menu(string name, Transform parent, bool direct)
	{
		GameObject go = direct ? Ui(name, parent, typeof(Menu)) : Ui(name, parent, typeof(Animator), typeof(CanvasGroup), typeof(Menu));
		Menu m = go.GetComponent<Menu>();
		m.direct = direct;
		if (direct) go.SetActive(false);
		else go.GetComponent<CanvasGroup>().interactable = go.GetComponent<CanvasGroup>().blocksRaycasts = false;
		return m;
	}

	public static AudioClip Clip(string name) { return AudioClip.Create(name, 1f); }

	/// <summary>Gives every public field of the script that is still empty a fresh named placeholder.</summary>
	public static void Fill(MonoBehaviour script, Transform parent)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			object v = f.GetValue(script);
			if (v is UnityEngine.Object o ? (bool)o : v != null) continue;
			object made = Make(f.FieldType, f.Name, parent);
			if (made == null && f.FieldType.IsArray && Make(f.FieldType.GetElementType(), f.Name, parent) is object one)
			{
				Array arr = Array.CreateInstance(f.FieldType.GetElementType(), 1);
				arr.SetValue(one, 0);
				made = arr;
			}
			if (made != null) f.SetValue(script, made);
		}
	}

	static object Make(Type t, string name, Transform parent)
	{
		if (t == typeof(GameObject)) return Ui(name, parent);
		if (t == typeof(Text)) return Text(name, parent);
		if (t == typeof(Image)) return Ui(name, parent, typeof(Image)).GetComponent<Image>();
		if (t == typeof(Button)) return Ui(name, parent, typeof(Button)).GetComponent<Button>();
		if (t == typeof(RectTransform)) return Ui(name, parent).transform;
		if (t == typeof(Transform)) return Obj(name).transform;
		if (t == typeof(AudioClip)) return Clip(name);
		if (t == typeof(Sprite)) return Sprite.Create(name);
		return null;
	}
}
