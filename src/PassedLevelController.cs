/*
 * Runs the scene shown after a level is cleared. Start writes the passed and current level numbers
 * into text meshes and caches the five buttons' resting scales. Update returns to the menu scene
 * on Escape. Otherwise it uses the same press-and-release raycast scheme as the main menu: a press
 * scales up the first collider under the pointer and remembers it, and a release restores the
 * scales and acts only if it lands on the remembered button. Handlers play the click sound, then
 * load the menu, level-choice or game scene, or open a store page.
 */
using UnityEngine;

public class PassedLevelController : MonoBehaviour {
	public GameObject passedLevelText;
	public GameObject currentLevelText;
	public GameObject chooseLevelBt;
	public GameObject homeBt;
	public GameObject playBt;
	public GameObject rateBt;
	public GameObject moreBt;
		
	private Vector3 chooseLevelScl;
	private Vector3 homeScl;
	private Vector3 playScl;
	private Vector3 rateScl;
	private Vector3 moreScl;
		
	private GameObject		selectedObj;
	private AudioSource		buttonClick;

	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// Both numbers are read once at Start, so they show Settings as the previous scene left
		// it.
		passedLevelText.GetComponent<TextMesh>().text = "PASSED LEVEL " + Settings.passLevel;
		currentLevelText.GetComponent<TextMesh> ().text = "LEVEL " + Settings.currentLevel;
		
		chooseLevelScl = chooseLevelBt.transform.localScale;
		homeScl = homeBt.transform.localScale;
		playScl = playBt.transform.localScale;
		rateScl = rateBt.transform.localScale;
		moreScl = moreBt.transform.localScale;
		
		buttonClick = GetComponent<AudioSource> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel(Settings.MENU);
			return;
		}
		
		if(Input.GetMouseButtonDown(0)){			
			selectedObj = null;
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D[] hits = Physics2D.RaycastAll(mousePosition, Vector2.zero);
			
			foreach(RaycastHit2D hit in hits){
				if(hit.collider != null){
					GameObject bt = hit.collider.gameObject;
					selectedObj = bt;
					// Only the first hit with a collider is used; any others at the same point are
					// ignored.
					bt.transform.localScale = bt.transform.localScale*1.1f;
					break;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			playBt.transform.localScale = playScl;
			chooseLevelBt.transform.localScale = chooseLevelScl;
			homeBt.transform.localScale = homeScl;
			rateBt.transform.localScale = rateScl;
			moreBt.transform.localScale = moreScl;
			
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D[] hits = Physics2D.RaycastAll(mousePosition, Vector2.zero);
			
			foreach(RaycastHit2D hit in hits){
				if(hit.collider != null){					
					if(hit.collider.gameObject == homeBt && selectedObj == homeBt){
						onHomeClick();
					}
					else if(hit.collider.gameObject == chooseLevelBt && selectedObj == chooseLevelBt){						
						onChooseLevelClick();
					}
					else if(hit.collider.gameObject == playBt && selectedObj == playBt){
						onPlayClick();
					}
					else if(hit.collider.gameObject == rateBt && selectedObj == rateBt){
						onRateClick();
					}
					else if(hit.collider.gameObject == moreBt && selectedObj == moreBt){
						onMoreClick();
					}
				}
			}
		}
	}
	
	void onHomeClick (){
		Settings.playSound (buttonClick);
		Application.LoadLevel (Settings.MENU);
	}
	
	void onChooseLevelClick(){
		Settings.playSound (buttonClick);
		Application.LoadLevel (Settings.CHOOSE);
	}
	
	void onPlayClick(){
		Settings.playSound (buttonClick);
		// Params is refreshed from Settings.currentLevel before the game scene loads, so it starts
		// with cleared flags and that level's values.
		Params.updateLevel ();
		Application.LoadLevel (Settings.GAME);
	}
	
	void onRateClick(){
		Settings.playSound (buttonClick);
		RateUtils.Rate();
	}
	
	void onMoreClick(){
		Settings.playSound (buttonClick);
		RateUtils.OtherGames();
	}
}
