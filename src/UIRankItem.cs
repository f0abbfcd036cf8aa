/*
 * Holds the labels and decorations of one ranking row and blanks all three labels on creation.
 */
using UnityEngine;

public class UIRankItem : MonoBehaviour {

	public UILabel ranking;
	public UILabel name;
	public UILabel score;
	public GameObject board;
	public GameObject icon;

	private void Awake()
	{
		ranking.text = string.Empty;
		name.text = string.Empty;
		score.text = string.Empty;
	}
}
