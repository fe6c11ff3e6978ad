/*
 * Builds a paged grid of level buttons under a board object, marks which levels are locked and
 * which one is current, and lets the player pick a level or slide between pages. Start lays the
 * buttons out and caches every original scale. Update turns a mouse press into a highlighted
 * selection and a release into an action, so a click counts only when the press and the release
 * land on the same object. Page changes shift the whole board by a fixed page width through a
 * short coroutine. Choosing a level stores it in Settings and returns to the menu scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChooseLevelController : MonoBehaviour {
    public GameObject levelBtPrefab;
    public GameObject board;

    public GameObject nextBt;
    public GameObject previewBt;
    public GameObject homeBt;

    private Vector3 homeScl;
    private Vector3 nextScl;
    private Vector3 previewScl;

    /// <summary>
    /// Layout constants in the board's local units: MAX_X shifts the first column left, MAX_Y is
    /// the y of the top row, and PAGE_SPACE is the x-distance between pages, used both to place
    /// buttons and to slide the board.
    /// </summary>
    private static float MAX_X = 38;
    private static float MAX_Y = 84;
    private static float PAGE_SPACE = 123;

    private GameObject selectedObj;
    private int currentPage;
    private int maxPage;
    private GameObject[] buttons;
    private Vector3[] buttonScls;

    // Sound
    private AudioSource buttonClick;

    void Start() {
        // Counts pages; the loop adds one for every further block of 70 levels.
        maxPage = 1; // min page
        float btScl = 76;

        // Column spacing and row spacing are both 76 / 6, about 12.67 units, so the grid cells are
        // square.
        float offSetX = btScl / 6f;
        float offSetY = MAX_Y;
        float posPage = 0;
        buttons = new GameObject[Settings.TOTAL_LEVEL];
        for(int i = 0; i < Settings.TOTAL_LEVEL; i++) {
            // Every 7 buttons start a new row one step lower. Every 70 buttons (ten rows) start a
            // new page to the right and go back to the top row. At i = 70 the row step runs first,
            // but the page reset then overwrites it.
            if(i > 0 && i % 7 == 0) {
                offSetY -= offSetX;
            }
            if (i > 0 && i % 70 == 0) {
                posPage += PAGE_SPACE;
                offSetY = MAX_Y;
                maxPage++;
            }

            // Example: i = 75 is on the second page in column 5, so posX = 5 × 12.67 − 38 + 123 ≈
            // 148.3, and y is back at 84.
            float posX = (i % 7) * offSetX - MAX_X + posPage;
            buttons[i] = (GameObject)Instantiate(levelBtPrefab, new Vector3(posX, offSetY, 0), levelBtPrefab.transform.rotation);
            // Parenting to the board means a page change moves every button just by moving the
            // board.
            buttons[i].transform.parent = board.transform;

            LevelButtonController levelBtCtrl = buttons[i].GetComponent<LevelButtonController>();
            levelBtCtrl.setText(i + 1);
        }

        // Levels past Settings.passLevel get setDisable. With passLevel = 5, indexes 5 onward
        // (level 6 and up) are disabled and levels 1 to 5 stay usable.
        for (int i = Settings.passLevel; i < Settings.TOTAL_LEVEL; i++) {
            LevelButtonController levelBtCtrl = buttons[i].GetComponent<LevelButtonController>();
            levelBtCtrl.setDisable();
        }
        // currentLevel is 1-based, so 1 is subtracted to index the array.
        LevelButtonController currentLevelBtCtrl = buttons[Settings.currentLevel - 1].GetComponent<LevelButtonController>();
        currentLevelBtCtrl.setCurrentLevel();

        // Original scales are cached so the press enlargement can be undone exactly on release,
        // whichever button was enlarged.
        buttonScls = new Vector3[buttons.Length];
        for(int i = 0; i < buttons.Length; i++) {
            buttonScls[i] = buttons[i].transform.localScale;
        }
        // Opens on the page that holds the current level: level 71 gives page (71 − 1) / 70 = 1
        // and board x = −123.
        currentPage = (Settings.currentLevel - 1) / 70;
        board.transform.localPosition = new Vector3(-1 * currentPage * PAGE_SPACE, 0f, 0f);

        homeScl = homeBt.transform.localScale;
        nextScl = nextBt.transform.localScale;
        previewScl = previewBt.transform.localScale;
        buttonClick = GetComponent<AudioSource>();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel(Settings.MENU);
            return;
        }

        // On press, only the first collider under the pointer is taken, stored in selectedObj and
        // enlarged by 15%. selectedObj is cleared first, so a press on empty space selects
        // nothing.
        if (Input.GetMouseButtonDown(0)) {
            selectedObj = null;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    GameObject bt = hit.collider.gameObject;
                    selectedObj = bt;
                    bt.transform.localScale = bt.transform.localScale * 1.15f;
                    return;
                }
            }
        } else if (Input.GetMouseButtonUp(0)) {
            // Release restores every scale before dispatching, so the highlight goes away even if
            // the pointer has moved off the button.
            nextBt.transform.localScale = nextScl;
            previewBt.transform.localScale = previewScl;
            homeBt.transform.localScale = homeScl;

            for(int i = 0; i < buttons.Length; i++) {
                buttons[i].transform.localScale = buttonScls[i];
            }

            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    // An action runs only when the object released on is also the one that was
                    // pressed. Level buttons get the same check inside onButtonClick.
                    if(hit.collider.gameObject == homeBt && selectedObj == homeBt) {
                        onHomeClick();
                    } else if(hit.collider.gameObject == nextBt && selectedObj == nextBt) {
                        onNextClick();
                    } else if(hit.collider.gameObject == previewBt && selectedObj == previewBt) {
                        onPreviewClick();
                    } else {
                        onButtonClick(hit.collider.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves go's local position linearly from source to target over overTime seconds, one step per
    /// frame. It then snaps exactly to target so the last frame leaves no gap.
    /// </summary>
    IEnumerator MoveObject(GameObject go, Vector3 source, Vector3 target, float overTime) {
        float startTime = Time.time;
        while(Time.time < startTime + overTime) {
            go.transform.localPosition = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
            yield return null;
        }
        go.transform.localPosition = target;
    }

    private void onHomeClick() {
        Settings.playSound(buttonClick);
        Application.LoadLevel(Settings.MENU);
    }

    private void onNextClick() {
        Settings.playSound(buttonClick);
        currentPage++;
        // currentPage is kept between 0 and maxPage − 1, so tapping next on the last page just
        // replays the slide to the same spot.
        if(currentPage > maxPage - 1) currentPage = maxPage - 1;
        Vector3 target = new Vector3(-1 * currentPage * PAGE_SPACE, 0f, 0f);
        StartCoroutine(MoveObject(board, board.transform.localPosition, target, 0.2f));
    }

    private void onPreviewClick() {
        Settings.playSound(buttonClick);
        currentPage--;
        if (currentPage < 0) currentPage = 0;
        Vector3 target = new Vector3(-1 * currentPage * PAGE_SPACE, 0f, 0f);
        StartCoroutine(MoveObject(board, board.transform.localPosition, target, 0.2f));
    }

    /// <summary>
    /// Finds the button's index by identity, and index i maps to level i + 1. The selected level is
    /// saved before the menu scene loads.
    /// </summary>
    private void onButtonClick(GameObject go) {
        for(int i = 0; i < buttons.Length; i++) {
            if(go == buttons[i] && selectedObj == buttons[i]) {
                Settings.playSound(buttonClick);
                Settings.currentLevel = i + 1;
                Settings.saveCurrentLevel();
                Application.LoadLevel(Settings.MENU);
                return;
            }
        }
    }
}
