// Stand-in for NGUI's UICamera: the UI gets clicks only while an active, enabled UICamera exists.
// Click delivers one the way NGUI does, by sending OnClick to the object that was hit.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Sends OnClick to target if it is active, a UICamera is on, and its UIButton (if any) is enabled; true when sent.</summary>
	public static bool Click(GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return false;
		bool listening = false;
		foreach (GameObject go in Engine.Objects)
		{
			UICamera cam = go.activeInHierarchy ? go.GetComponent<UICamera>() : null;
			if (cam != null && cam.enabled) { listening = true; break; }
		}
		if (!listening) return false;
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
