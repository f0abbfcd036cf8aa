// Stand-in for NGUI's UISprite: a widget that keeps the name of the atlas sprite it shows and its colour.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}
