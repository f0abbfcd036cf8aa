// Shared helpers for the levels built in code: named objects, prefab holders, cameras, blank art and
// sound, and the NGUI widgets (a UI root whose local units are pixels).
using UnityEngine;

static class Make {
	public static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject (name);
		// As NGUI's AddChild: the child's local scale is 1, not whatever keeps its world scale, so the UI
		// root's pixel scale reaches every widget and a panel made at scale 0 shows its children once grown.
		if (parent != null) {
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
		}
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	public static T Add<T> (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
		return Obj (name, parent, x, y, z).AddComponent<T> ();
	}

	public static GameObject Tagged (GameObject go, string tag, string layer = null) {
		go.tag = tag;
		if (layer != null)
			go.layer = LayerMask.NameToLayer (layer);
		return go;
	}

	// Prefabs live under an inactive holder; each prefab itself is active, so its clones are.
	public static Transform Holder (string name, Transform parent = null) {
		GameObject go = Obj (name, parent);
		go.SetActive (false);
		return go.transform;
	}

	public static Sprite BlankSprite (int w, int h) {
		return Sprite.Create (new Texture2D (w, h), new Rect (0, 0, w, h), new Vector2 (0.5f, 0.5f));
	}

	public static SpriteRenderer Pic (string name, Transform parent, Sprite art, float x = 0, float y = 0, float z = 0) {
		SpriteRenderer sr = Add<SpriteRenderer> (name, parent, x, y, z);
		sr.sprite = art;
		return sr;
	}

	// Half a second of silence.
	public static AudioClip Clip (string name) {
		return AudioClip.Create (name, 22050, 1, 44100, false, false);
	}

	public static AudioClip[] Clips (params string[] names) {
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = Clip (names[i]);
		return clips;
	}

	public static Camera Cam (string name, Transform parent, float size, float x, float y, float z, float depth) {
		Camera cam = Add<Camera> (name, parent, x, y, z);
		cam.orthographic = true;
		cam.orthographicSize = size;
		cam.depth = depth;
		return cam;
	}

	public static Camera MainCamera (string name, Transform parent, float size) {
		Camera cam = Cam (name, parent, size, 0, 0, -10, 0);
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<AudioListener> ();
		return cam;
	}

	// NGUI style: the root is scaled so that one local unit is one pixel, and the UI camera under it
	// has orthographic size 1 (half the screen height).
	public static Transform UIRoot (out Camera uiCam) {
		GameObject root = Obj ("UIRoot");
		root.transform.localScale = Vector3.one * (2f / Screen.height);
		uiCam = Cam ("UICamera", root.transform, 1, 0, 0, 0, 1);
		uiCam.gameObject.AddComponent<UICamera> ();
		return root.transform;
	}

	public static UILabel Label (string name, Transform parent, float x, float y, string text) {
		UILabel label = Add<UILabel> (name, parent, x, y);
		label.text = text;
		return label;
	}

	public static UISprite Widget (string name, Transform parent, float x, float y, string spriteName) {
		UISprite sprite = Add<UISprite> (name, parent, x, y);
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UISlider Slider (string name, Transform parent, float x, float y) {
		UISlider slider = Add<UISlider> (name, parent, x, y);
		Widget (name + "Fill", slider.transform, 0, 0, "sliderFill");
		return slider;
	}

	// A button: a background sprite and a caption; NGUI's UIButton when the scripts use it.
	public static GameObject Button (string name, Transform parent, float x, float y, string caption, bool uiButton = false) {
		GameObject go = Widget (name, parent, x, y, "button").gameObject;
		if (uiButton)
			go.AddComponent<UIButton> ();
		if (caption != null)
			Label ("Label", go.transform, 0, 0, caption);
		return go;
	}

	// A UIInput whose text is its child label.
	public static UILabel Input (string name, Transform parent, float x, float y, string text) {
		UIInput input = Add<UIInput> (name, parent, x, y);
		UILabel label = Label ("Label", input.transform, 0, 0, text);
		input.label = label;
		input.value = text;
		return label;
	}

	public static void Scale (GameObject go, float s) {
		go.transform.localScale = Vector3.one * s;
	}
}
