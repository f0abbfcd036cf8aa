/*
 * Tweens a value from FROM to TO at start and writes each step into the alpha of one renderer
 * material.
 */
using UnityEngine;
//change alpha of item with transition
public class iTweenAlpha : MonoBehaviour {
	public float FROM;
	public float TO;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public int materialIdx = 0;
	
	void Start () {
		iTween.ValueTo(gameObject, iTween.Hash("from", FROM, "to", TO, "time", time, "delay", delay, "easetype", easeType,
		"onupdate", "UpdateAlpha"));
	}
	
	void Update () {
	}

    void UpdateAlpha(float a)
{
    // Color is a struct, so it is copied, changed and assigned back.
    Color c = this.renderer.materials[materialIdx].color;
    c.a = a;
    this.renderer.materials[materialIdx].color = c;
}

}
