// Stands in for the NGUI plug-in (Tasharen Entertainment): a plain stand-in, widgets only hold their values.
using System.Collections;
using System.Text.Json;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget {
	/// <summary>Raised when a label's text changes (label, new text), and when the label is shown or hidden.</summary>
	public static event System.Action<UILabel, string> TextChanged;
	string mText = "";
	public bool applyGradient;
	public string text {
		get { return mText; }
		set {
			if (value == null) value = "";
			if (mText == value) return;
			mText = value;
			TextChanged?.Invoke(this, value);
		}
	}
	void OnEnable() { TextChanged?.Invoke(this, mText); }
	void OnDisable() { TextChanged?.Invoke(this, mText); }
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	string mValue = "";
	public string value {
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

public class UISlider : MonoBehaviour {
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

public class UIScrollBar : MonoBehaviour {
	float mValue;
	public float value { get { return mValue; } set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

public class UIButton : MonoBehaviour { }

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	/// <summary>A click: sends functionName(gameObject) to target (own object when empty); returns null, or why it was ignored.</summary>
	public string Click() {
		if (!gameObject.activeInHierarchy) return "inactive";
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null && !box.enabled) return "collider off";
		if (string.IsNullOrEmpty(functionName)) return null;
		GameObject to = target != null ? target : gameObject;
		to.SendMessage(functionName, gameObject);
		return null;
	}
}

public class TweenAlpha : MonoBehaviour { }
public class TweenScale : MonoBehaviour { }
public class TweenPosition : MonoBehaviour { }

public static class NGUIJson {
	/// <summary>Arrays -> ArrayList, objects -> Hashtable, strings -> string, numbers -> double, true/false -> bool; invalid -> null.</summary>
	public static object jsonDecode(string json) {
		if (json == null) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Convert(JsonElement e) {
		switch (e.ValueKind) {
			case JsonValueKind.Object:
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
				return h;
			case JsonValueKind.Array:
				ArrayList a = new ArrayList();
				foreach (JsonElement x in e.EnumerateArray()) a.Add(Convert(x));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
