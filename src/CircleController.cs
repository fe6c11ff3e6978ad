/*
 * Drives a rotating circle whose line child is switched on by doRun. After that, Update spins it
 * clockwise at Params.rotateSpeed until Params.isStop is set. Its colours follow shared Params
 * flags: passed applies the passed colour, and any trigger contact stops play and applies the fail
 * colour. Game over plays a one-time turn back to zero rotation before setting Params.closedLevel.
 */
using UnityEngine;
using System.Collections;

public class CircleController : MonoBehaviour {
    public GameObject line;
    public GameObject textNum;

    private bool run;
    private bool failed;

    private static Color BALL_FAIL_COLOR = new Color(200f / 255f, 99f / 255f, 99f / 255f);
    private static Color BALL_PASSED_COLOR = new Color(87f / 255f, 204f / 255f, 175f / 255f);

    void Start() {
        Application.targetFrameRate = 60;

        // Zero gravity keeps the body from falling while it still reports trigger contacts.
        Rigidbody2D rBody = GetComponent<Rigidbody2D>();
        rBody.gravityScale = 0f;
        rBody.mass = 0f;
    }

    void Update() {
        // update color
        if (Params.isPassed) {
            GetComponent<SpriteRenderer>().color = BALL_PASSED_COLOR;
            line.GetComponent<SpriteRenderer>().color = BALL_PASSED_COLOR;
        } else if (Params.isGameOver && !failed) { 
            // fail level
            failed = true;
            // The failed flag makes this start only once, even though isGameOver stays true on
            // every later frame.
            StartCoroutine(runFailed(0.8f));
        }

        if (Params.isStop) return;

        if (run) { 
            // Vector3.back makes the spin clockwise, at rotateSpeed degrees per second.
            transform.Rotate(Vector3.back * Params.rotateSpeed * Time.deltaTime, Space.Self);
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        Params.isStop = true;
        GetComponent<SpriteRenderer>().color = BALL_FAIL_COLOR;
        line.GetComponent<SpriteRenderer>().color = BALL_FAIL_COLOR;
    }

    public void doRun() {
        // Only the first call has an effect; once the line is active, later calls change nothing.
        if(!line.activeSelf) {
            line.SetActive(true);
            run = true;
        }
    }

    public void setText(string text) {
        textNum.GetComponent<TextMesh>().text = text;
    }

    public bool isRunning() {
        return this.run;
    }

    IEnumerator runFailed(float overTime) {
        float startTime = Time.time;
        while(Time.time < startTime + overTime) {
            // The start rotation is read again each frame, so the turn back to zero eases out
            // instead of moving at a constant rate.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, 0), (Time.time - startTime) / overTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, 0, 0);
        Params.closedLevel = true;
    }

    IEnumerator runPassed(float overTime) {
        float startTime = Time.time;
        Vector3 target = new Vector3(transform.localScale.x, transform.localScale.x * 3, transform.localScale.z);
        while(Time.time < startTime + overTime) {
            transform.localScale = Vector3.Lerp(transform.localScale, target, (Time.time - startTime) / overTime);
            yield return null;
        }
        transform.localScale = target;
        Params.closedLevel = true;
    }
}
