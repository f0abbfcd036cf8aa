// Stand-in for NGUI's UIButton: while isEnabled is false, clicks do not reach its object (see UICamera.Click).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
