/*
 * Runs the failed-level screen: it shows the passed and current level numbers from Settings and
 * offers buttons for home, level choice, replay, rating and more games. Update uses the same
 * press/release scheme as the other menus. A press stores the first collider under the pointer and
 * enlarges it by 10%. On release, all five buttons go back to their cached scales, and the
 * matching action runs only if the release lands on that same button. Escape or the home button
 * returns to the menu scene.
 */
using UnityEngine;

public class FailedLevelController : MonoBehaviour {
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

    // Select Object
    private GameObject selectedObj;

    // Sound
    private AudioSource buttonClick;

    void Start () {
        Application.targetFrameRate = 60;
        // Both numbers are read once in Start; the labels do not update while the scene is open.
        passedLevelText.GetComponent<TextMesh>().text = "PASSED LEVEL " + Settings.passLevel;
        currentLevelText.GetComponent<TextMesh>().text = "LEVEL " + Settings.currentLevel;

        // Scales are cached before any press can enlarge them, so release can restore the true
        // size.
        chooseLevelScl = chooseLevelBt.transform.localScale;
        homeScl = homeBt.transform.localScale;
        playScl = playBt.transform.localScale;
        rateScl = rateBt.transform.localScale;
        moreScl = moreBt.transform.localScale;
        buttonClick = GetComponent<AudioSource>();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel(Settings.MENU);
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            // Cleared on each press so that a press on empty space cannot reuse an earlier
            // selection.
            selectedObj = null;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    GameObject bt = hit.collider.gameObject;
                    selectedObj = bt;
                    bt.transform.localScale = bt.transform.localScale * 1.1f;
                    return;
                }
            }
        } else if (Input.GetMouseButtonUp(0)) {
            playBt.transform.localScale = playScl;
            chooseLevelBt.transform.localScale = chooseLevelScl;
            homeBt.transform.localScale = homeScl;
            rateBt.transform.localScale = rateScl;
            moreBt.transform.localScale = moreScl;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    // Any other object, or a release on something other than the pressed button,
                    // does nothing.
                    if(hit.collider.gameObject == homeBt && selectedObj == homeBt) {
                        onHomeClick();
                    } else if(hit.collider.gameObject == chooseLevelBt && selectedObj == chooseLevelBt) {
                        onChooseLevelClick();
                    } else if(hit.collider.gameObject == playBt && selectedObj == playBt) {
                        onPlayClick();
                    } else if(hit.collider.gameObject == rateBt && selectedObj == rateBt) {
                        onRateClick();
                    } else if(hit.collider.gameObject == moreBt && selectedObj == moreBt) {
                        onMoreClick();
                    }
                }
            }
        }
    }

    private void onHomeClick() {
        Settings.playSound(buttonClick);
        Application.LoadLevel(Settings.MENU);
    }

    private void onChooseLevelClick() {
        Settings.playSound(buttonClick);
        Application.LoadLevel(Settings.CHOOSE);
    }

    private void onPlayClick() {
        Settings.playSound(buttonClick);
        // Params.updateLevel is called before the game scene loads, so whatever it sets up is in
        // place when that scene starts.
        Params.updateLevel();
        Application.LoadLevel(Settings.GAME);
    }

    private void onRateClick() {
        Settings.playSound(buttonClick);
        // Rating and more games keep this screen open; only the click sound and the RateUtils call
        // happen.
        RateUtils.Rate();
    }

    private void onMoreClick() {
        Settings.playSound(buttonClick);
        RateUtils.OtherGames();
    }
}
