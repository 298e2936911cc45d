/*
 * Moves a camera toward one of five toe objects picked by click, or back to another position.
 * LateUpdate turns a matching press and release on a named toe into a Target value from 1 to 5.
 * The Target setter updates the reset button and the painting selection, then restarts the
 * Movement coroutine, which eases the parent's local position and the camera rotation over one or
 * two seconds. The static isInMovenment flag is true while a movement runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationSaka : MonoBehaviour {
    private GameObject clickedItem;
    private GameObject releasedItem;
    private MenuManager menuManager;
    public static bool isInMovenment;
    private Quaternion startQ;
    private int targetIndex;
    private Vector3 target;
    float currentAngle = 360.0f;
    float targetAngle;
    private float targetFieldOfView = 27;
    private GameObject targetObject;
    public float endTime = 1f;
    public AnimationCurve animationCurve;
    public float smoothing = 0.5f;
    // Use this for initialization
    void Start() {
        menuManager = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>();
        startQ = transform.rotation;
    }

    // Update is called once per frame
    void LateUpdate() {
        // A toe counts as chosen only when the press and the release both hit colliders with the
        // same name. Releases are ignored unless Target is 0, so a new pick can only start from
        // that position.
        if (menuManager.IsCurrentMenuEdit()
            && !GlobalVariables.disableGUI && CopyComandHolder.copyActiveState == -1) {
            if (Input.GetMouseButtonDown(0)) {
                clickedItem = RaycastFunction(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0) && Target == 0) {
                releasedItem = RaycastFunction(Input.mousePosition);
                if (releasedItem != null && clickedItem != null && clickedItem.name == releasedItem.name) {
                    if (releasedItem.name == "Leg_Toe_Thumb01_R") {
                        Target = 1;
                    }
                    else if (releasedItem.name == "Leg_Toe_Index01_R") {
                        Target = 2;
                    }
                    else if (releasedItem.name == "Leg_Toe_Middle01_R") {
                        Target = 3;
                    }
                    else if (releasedItem.name == "Leg_Toe_Ring01_R") {
                        Target = 4;
                    }
                    else if (releasedItem.name == "Leg_Toe_Pinky01_R")
                    {
                        Target = 5;
                    }
                }
                    // Cleared after each release handled here, so an old press cannot pair with a
                    // later release.
                    clickedItem = null;
            }

        }
    }

    void SetLayerPrst(bool isActive, int index) {
        string layerMaska = "NokatMaskaDisabled";
        if (isActive) {
            layerMaska = "NokatMaska";
        }
        // Every child of the holderNew transform under the object for this index moves to the
        // enabled or the disabled layer.
        foreach (Transform child in Parser.getSakaObject(index).transform.FindChild("holderNew"))
        {
            child.gameObject.layer = LayerMask.NameToLayer(layerMaska);
        }
    }

    void DisableLayerAllPrst() {
        for (int i = 1; i <= 5; i++) {
            SetLayerPrst(false, i);
        }
    }

    GameObject RaycastFunction(Vector3 vector) {
        // Only bit 12 is set (1 << 12 is 4096), so the ray, limited to 500 units, hits colliders
        // on layer 12 and nothing else.
        int layerMaska = 1 << 12;
        Ray ray = camera.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500, layerMaska)) {
            return hit.collider.gameObject;
        }
        return null;
    }

    public int Target {
        get {
            return targetIndex;
        }

        set {
            if (targetIndex != value) {
                gameObject.animation.Stop();
                // Values 1 to 5 pass value - 1 for painting, so Target = 3 passes 2. Any other
                // value, including 0, switches the reset button to all fingers and moves the
                // sticker holder to (-500, -500).
                if (value != 0 && value < 6) {
                    this.targetFieldOfView = 10F;
                    GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().ResetButtonLastFinger();
                    GameObject.Find("Farbanje").GetComponent<Farbanje>().SetNokatZaFrabanje(value - 1);
                }
                else {
                    GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().ResetButtonAllFinger();
                    GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(new Vector3(-500, -500, 0));
                }
                this.target = Parser.getCameraVector(value);
                // targetIndex is stored before the coroutine starts because Movement reads it to
                // choose the object to face.
                this.targetIndex = value;
                // The string form matches the string-started coroutine, so a movement still in
                // progress is cancelled before the new one begins.
                StopCoroutine("Movement");
                StartCoroutine("Movement", this.target);
            }
        }
    }
    public void SetLookAt() {
        GameObject trenutniPrstic = Parser.getSakaObject(targetIndex);
           transform.LookAt(trenutniPrstic.transform.position);
    }

    IEnumerator Movement(Vector3 target) {
        isInMovenment = true;
        float currentSmooth = 0.2f;
        float startDistance = Vector3.Distance(this.gameObject.transform.parent.position, target);
        float speed = 1.0f;
        int frameCount = 0;
        float pomerajAngle = -0.3f;
        if (targetAngle > currentAngle) {
            pomerajAngle = -pomerajAngle;
        }
        float t = 0f;
        // Indexes 0 and 6 take one second, and toe targets take two. The public endTime is
        // overwritten on every movement.
        if(targetIndex == 0 || targetIndex == 6){
            endTime = 1f;
        }else{
            endTime = 2f;
        }
        Vector3 startPosition = this.gameObject.transform.parent.localPosition;
        GameObject trenutniPrstic = Parser.getSakaObject(targetIndex);
        Quaternion q = new Quaternion();
        Quaternion myRotation = transform.rotation;
        // Each frame, position and rotation both follow animationCurve at t / endTime; 0.5 s into
        // a two-second move samples the curve at 0.25. The look rotation is recomputed every frame
        // because the camera keeps moving.
        while (t < endTime) {
            this.gameObject.transform.parent.localPosition = Vector3.Lerp(startPosition, target, animationCurve.Evaluate(t / endTime));
            q = Quaternion.LookRotation(trenutniPrstic.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(myRotation, q, animationCurve.Evaluate(t / endTime));
            t += Time.deltaTime;
            GameObject.Find("Farbanje").GetComponent<Stikerovanje>().ShowStikerCommandHolderLast();
            yield return new WaitForEndOfFrame();
        }
        isInMovenment = false;
    }

    IEnumerator MyWaitFunction(float delay) {
        float timer = Time.time + delay;
        while (Time.time < timer) {
            yield return null;
        }
    }

    void DisableColiderNokti() {
        for (int i = 1; i < 6; i++) {
            GameObject nokat = Parser.getSakaObject(i);
            // Turns off only the first child's collider for each of indexes 1 to 5.
            // SetColiderNokat turns one back on.
            nokat.transform.GetChild(0).collider.enabled = false;
        }
    }

    void SetColiderNokat(int index) {
        GameObject nokat = Parser.getSakaObject(index);
        nokat.transform.GetChild(0).collider.enabled = true;
    }
}
