/*
 * Drives the main menu scene: it loads saved progress in Awake, then in Start caches each button's
 * resting scale, refreshes the game parameters for the current level, and shows the level numbers
 * and the sound icon. Input is handled by hand each frame with 2D raycasts rather than UI events.
 * A press enlarges whatever collider is under the pointer and remembers it. A release restores the
 * five buttons' scales and runs a handler only when it lands on the same button that was pressed.
 * Handlers play the click sound, then toggle sound, open a store page or switch scene by build
 * index.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject levelText;
	public GameObject passedLevelText;
	public GameObject playBt;
	public GameObject soundBt;
	public GameObject chooseBt;
	public GameObject rateBt;
	public GameObject moreBt;
	public GameObject soundIcon;
	
	public Sprite soundOn;
	public Sprite soundOff;
	
	private Vector3 playScl;
	private Vector3 soundScl;
	private Vector3 chooseScl;
	private Vector3 rateScl;
	private Vector3 moreScl;
	
	private GameObject selectedObj;
	private AudioSource buttonClick;
	
	/// <summary>
	/// Runs before Start, so the saved level and sound values are already in place when Start
	/// passes them to Params.updateLevel and the labels.
	/// </summary>
	void Awake(){
		Settings.readDataSaved();
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// Resting scales are stored so the release branch can undo the 1.1 enlargement; otherwise
		// repeated presses would compound, e.g. 1 to 1.1 to 1.21.
		playScl = playBt.transform.localScale;
		soundScl = soundBt.transform.localScale;
		chooseScl = chooseBt.transform.localScale;
		rateScl = rateBt.transform.localScale;
		moreScl = moreBt.transform.localScale;
		
		buttonClick = GetComponent<AudioSource>();
		Params.updateLevel ();
				
		updateLevelText ();
		updateSoundButton ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
			return;
		}
		
		if(Input.GetMouseButtonDown(0)){			
			selectedObj = null;
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// A zero direction turns RaycastAll into a point test that returns every collider
			// overlapping the pointer's world position.
			RaycastHit2D[] hits = Physics2D.RaycastAll(mousePosition, Vector2.zero);
			
			foreach(RaycastHit2D hit in hits){
				if(hit.collider != null){
					GameObject bt = hit.collider.gameObject;
					selectedObj = bt;
					bt.transform.localScale = bt.transform.localScale*1.1f;
					break;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			playBt.transform.localScale = playScl;
			soundBt.transform.localScale = soundScl;
			chooseBt.transform.localScale = chooseScl;
			rateBt.transform.localScale = rateScl;
			moreBt.transform.localScale = moreScl;
			
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D[] hits = Physics2D.RaycastAll(mousePosition, Vector2.zero);
			
			foreach(RaycastHit2D hit in hits){
				if(hit.collider != null){					
					// Because selectedObj must also match, a press that drags off one button and
					// releases on another fires nothing.
					if(hit.collider.gameObject == playBt && selectedObj == playBt){
						onPlayClick();
					}
					else if(hit.collider.gameObject == soundBt && selectedObj == soundBt){						
						onSoundClick();
					}
					else if(hit.collider.gameObject == chooseBt && selectedObj == chooseBt){
						onChooseClick();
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
	
	void onPlayClick (){
		Settings.playSound (buttonClick);
		Params.updateLevel ();
		Application.LoadLevel (Settings.GAME);
	}
	
	void onSoundClick(){
		Settings.playSound (buttonClick);
		Settings.sound = !Settings.sound;
		// The new value is persisted straight away so the toggle survives a restart, and the icon
		// is then redrawn from it.
		Settings.saveSoundSettings ();
		updateSoundButton ();
	}
	
	void onChooseClick(){
		Settings.playSound (buttonClick);
		Application.LoadLevel (Settings.CHOOSE);
	}
	
	void onRateClick(){
		Settings.playSound (buttonClick);
		RateUtils.Rate();
	}
	
	void onMoreClick(){
		Settings.playSound (buttonClick);
		RateUtils.OtherGames();
	}
	
	void updateLevelText(){
		levelText.GetComponent<TextMesh> ().text = "LEVEL " + Settings.currentLevel;
		passedLevelText.GetComponent<TextMesh> ().text = "PASSED LEVEL " + Settings.passLevel;
	}
	
	void updateSoundButton(){
		Sprite icon = Settings.sound? soundOn: soundOff;
		soundIcon.GetComponent<SpriteRenderer> ().sprite = icon;
	}
}
