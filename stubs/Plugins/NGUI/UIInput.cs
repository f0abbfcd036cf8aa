// Stand-in for NGUI's UIInput: a text field whose value is shown by its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			UILabel shown = label;
			if (shown == null)
			{
				UILabel[] labels = GetComponentsInChildren<UILabel>();
				if (labels.Length > 0) shown = labels[0];
			}
			if (shown != null) shown.text = value;
		}
	}
}
