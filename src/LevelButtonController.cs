/*
 * Styles a level-select button. setText shows a number on the linked TextMesh. setDisable greys
 * the sprite and text and turns off the 2D collider so the button no longer takes hits.
 * setCurrentLevel tints both with a highlight colour without touching the collider.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
	public GameObject text;
	
	private static Color DISABLE_COLOR = new Color(145f/255, 145f/255, 145f/255);
	private static Color CURRENT_COLOR = new Color(191f/255, 91f/255, 0);
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setText(int num) {
		text.GetComponent<TextMesh>().text = string.Empty+num;
	}
	
	public void setDisable() {
		this.GetComponent<SpriteRenderer>().color = DISABLE_COLOR;
		text.GetComponent<TextMesh>().color = DISABLE_COLOR;
		this.collider2D.enabled = false;
	}
	
	public void setCurrentLevel() {
		this.GetComponent<SpriteRenderer>().color = CURRENT_COLOR;
		text.GetComponent<TextMesh>().color = CURRENT_COLOR;
	}
}
