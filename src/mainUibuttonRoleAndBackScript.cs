/*
 * Clicking with type 0 shows roleMenu; any other type shrinks the skill panel to zero.
 */
using UnityEngine;

public class mainUibuttonRoleAndBackScript : MonoBehaviour {

	public GameObject roleMenu;
	public int type;

	void OnClick () {
		if (type == 0) {
			roleMenu.SetActive (true);
		} else {
            TweenScale.Begin(mainUIScript.instance.SkillUI, 0.5f, new Vector3(0, 0, 0));
		}
	}



}
