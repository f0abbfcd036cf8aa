/*
 * Fills a reward panel from the mission board's current missionCount. Counts 0 to 3 show
 * spriteName[0] with a fixed amount, and count 4 shows either the board's gold amount or a prop
 * sprite with its quantity. Any other count leaves the panel unchanged.
 */
using UnityEngine;

public class TipBoardScript : MonoBehaviour {

	public UILabel count;
	public UISprite item;
	public UISprite props;
	public string[] spriteName;

	#region Singleton

	public static TipBoardScript instance;


	#endregion

	public void initTipBoard() {
		switch (UIMissionBordScript.instance.missionCount) {
		case 0:
			item.gameObject.SetActive (true);
			props.gameObject.SetActive (false);
			item.spriteName = this.spriteName [0];
			count.text = "500";
			break;
		case 1:
			item.gameObject.SetActive (true);
			props.gameObject.SetActive (false);
			item.spriteName = this.spriteName [0];
			count.text = "700";
			break;
		case 2:
			item.gameObject.SetActive (true);
			props.gameObject.SetActive (false);
			item.spriteName = this.spriteName [0];
			count.text = "1000";
			break;
		case 3:
			item.gameObject.SetActive (true);
			props.gameObject.SetActive (false);
			item.spriteName = this.spriteName [0];
			count.text = "1500";
			break;
		case 4:
			// propsType 0 means gold and keeps whatever item sprite is already set. Any other
			// value indexes spriteName, so type 3 reads spriteName[3] and shows x followed by
			// propsCount.
			if (UIMissionBordScript.instance.propsType == 0) {
				item.gameObject.SetActive (true);
				props.gameObject.SetActive (false);
				count.text = UIMissionBordScript.instance.goldCount.ToString ();
			} else {
				item.gameObject.SetActive (false);
				props.gameObject.SetActive (true);
				props.spriteName = this.spriteName [UIMissionBordScript.instance.propsType];
				count.text = "x" + UIMissionBordScript.instance.propsCount.ToString ();
			}
			break;
		}
	}

}
