/*
 * Walks the player through a three-step tutorial by switching hint objects on and off. StartStep1
 * shows the box, the first hand and the first text. StartStep2 swaps to the second hand and both
 * arrows, and CheckStep2 is then polled with an x value until both arrows are cleared. StartStep3
 * brings in the zeppelin and truck, and EndTutorial plays the exit tweens and hands over to
 * scoring; CurrentStep records the running step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    static TutorialManager instance = null;
    public static TutorialManager Instance { get { return instance; } }

    public GameObject step1Hand;
    public GameObject step2Hand;

    public GameObject boxSprite;
    public GameObject[] stepsText;

    public GameObject leftArrow;
    public GameObject rightArrow;

    public UITweener tweenerStep3;
    public UITweener[] tweenerOut;

    public int CurrentStep { get; set; }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

    public void StartStep1()
    {
        CurrentStep = 1;

        boxSprite.SetActive(true);
        step1Hand.SetActive(true);
        stepsText[0].SetActive(true);
    }

    public void StartStep2()
    {
        CurrentStep = 2;
        step1Hand.SetActive(false);
        step2Hand.SetActive(true);
        stepsText[0].SetActive(false);
        stepsText[1].SetActive(true);
        leftArrow.SetActive(true);
        rightArrow.SetActive(true);
    }

    /// <summary>
    /// Only one arrow can be cleared per call. For example, x = -7 hides the left arrow, and a
    /// later x = 7 hides the right one, at which point true is returned.
    /// </summary>
    public bool CheckStep2(float x)
    {
        if (leftArrow.activeSelf && x < -6f)
            leftArrow.SetActive(false);
        else if (rightArrow.activeSelf && x > 6f)
            rightArrow.SetActive(false);

        if (!leftArrow.activeSelf && !rightArrow.activeSelf)
            return true;
        
        return false;
    }

    public void StartStep3()
    {
        CurrentStep = 3;
        step2Hand.SetActive(false);
        stepsText[1].SetActive(false);
        stepsText[2].SetActive(true);
        
        tweenerStep3.Play();
        // Both arrive over the same three seconds.
        Zeppelin.Instance.Appears(15.5f, 3f);
        Truck.Instance.Appears(3f);
    }

    public void EndTutorial()
    {
        stepsText[2].SetActive(false);
        // stepsText needs at least four entries for this index.
        stepsText[3].SetActive(true);

        for (int a = 0; a < tweenerOut.Length; a++)
        {
            tweenerOut[a].Play();
        }

        // Cleared so that later Zeppelin.FirstMove runs no longer reset the patterns.
        GameManager.Instance.ShowTutorial = false;

        ScoreManager.Instance.Appears();
    }

    IEnumerator DisableTextBox()
    {
        yield return new WaitForSeconds(2f);
        boxSprite.SetActive(false);
    }
}
