/*
 * A swipe tutorial of four steps followed by a double-tap prompt. Start fills matching arrays of
 * anchored positions and z rotations for the hand. nextStep moves through the steps, and swiped
 * advances only on the matching direction. currentStep starts at -1, so the first nextStep call
 * shows step 0, and GameManager.tutorialState is cleared once the tutorial ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutotialControler : MonoBehaviour {

    public Text doubleTapText;
    public GameObject handImage;

    public int currentStep = -1;
    Vector2[] steps;

    Quaternion[] rotationSteps;

    string[] swipeSteps = { "top", "bottom", "right", "left" };

    public static TutotialControler Instance;

    void Awake() {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        steps = new Vector2[4];
        steps[0] = new Vector2(0, 0);
        steps[1] = new Vector2(0, -500);
        steps[2] = new Vector2(350, -350);
        steps[3] = new Vector2(-350, -350);

        rotationSteps = new Quaternion[4];
        rotationSteps[0] = Quaternion.Euler(0, 0, 0);
        rotationSteps[1] = Quaternion.Euler(0, 0, -180);
        rotationSteps[2] = Quaternion.Euler(0, 0, -90);
        rotationSteps[3] = Quaternion.Euler(0, 0, -270);
    }
	
    public void nextStep() {
        currentStep++;

        if (currentStep < 4) {
            ((RectTransform)transform).anchoredPosition = steps[currentStep];
            transform.rotation = rotationSteps[currentStep];
        } else if (currentStep == 4) {
            doubleTapText.gameObject.SetActive(true);
            handImage.SetActive(false);
        } else if (currentStep == 5) {
            doubleTapText.text = "Go now!";
            StartCoroutine(finishTutorial());
        } else {
            GameManager.Instance.tutorialState = false;
            doubleTapText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps 0 to 3 advance on the swipe the hand shows: up, down, right, left.
    /// </summary>
    public void swiped(string direction) {
        // With currentStep at -1, swipes are ignored until nextStep has been called once.
        if (currentStep >= 0 && currentStep < 4 && direction == swipeSteps[currentStep]) {
            nextStep();
        }
    }

    IEnumerator finishTutorial() {
        yield return new WaitForSeconds(1f);
        GameManager.Instance.tutorialState = false;
        doubleTapText.gameObject.SetActive(false);
    }

    public void hide() {
        gameObject.SetActive(false);
        doubleTapText.gameObject.SetActive(false);
    }

    public void show() {
        gameObject.SetActive(true);
        // The prompt is shown again only for steps 4 and 5, the steps in which nextStep displays
        // it.
        if (currentStep == 4 || currentStep == 5) {
            doubleTapText.gameObject.SetActive(true);
        }
    }
}
