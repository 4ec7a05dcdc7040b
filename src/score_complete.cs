/*
 * Drives a scoring gauge that spins at the target controller's speed. While its local Y angle is
 * between 210 and 330 degrees, it adds to settings.TEMP_SCORE, enlarges Score_2, plays a tick and
 * shows a "+N" label. OnEnable resets it to Y 270, and FixedUpdate rotates, checks the window and
 * accrues. Leaving the window, or reaching the time given to setTime, calls closeScore, which
 * moves the pending score into settings.COINS.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class score_complete : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Game object for + 10 text prefab
    /// </summary>
    public GameObject Score_1;
    /// <summary>
    /// Game object for + 10 text prefab
    /// </summary>
    public GameObject Score_2;
    /// <summary>
    /// Game object for + 10 text prefab
    /// </summary>
    public GameObject TextScore;
    /// <summary>
    /// Text mesh reference for Text Score
    /// </summary>
    private TextMesh Text;
    /// <summary>
    /// Game speed
    /// </summary>
    public float TIME = 15;
    private Vector3 startRotation;
    private Vector3 startScale;
    private float temp;
    private float tempScore;
    private int tempIntScore;
    private float speedScore;
    private bool state;
    private Sound mSound;
    /// <summary>
    /// Time.time at which every gauge under ScoreCircle is closed. -1 lies before any Time.time, so
    /// until setTime sets a later value, the close block in FixedUpdate runs on every step.
    /// </summary>
    private float timeStop = -1;

    public virtual void Start()
    {
        Text = (TextMesh)TextScore.GetComponent(typeof(TextMesh));
        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
    }

    /// <summary>
    /// Initial values
    /// </summary>
    public virtual void OnEnable()
    {
        Vector3 score1Angles = Score_1.transform.localEulerAngles;
        score1Angles.z = 90f;
        Score_1.transform.localEulerAngles = score1Angles;
    
        Vector3 score2Angles = Score_2.transform.localEulerAngles;
        score2Angles.z = 90f;
        Score_2.transform.localEulerAngles = score2Angles;
    
        Score_1.active = false;
        Score_2.active = true;
        // Captured before FixedUpdate enlarges Score_2, because accruing adds speedScore * 0.01 on
        // top of this scale and closeScore restores it.
        startScale = Score_2.transform.localScale;
        startRotation = transform.localEulerAngles;
        Vector3 ownAngles = transform.localEulerAngles;
        // Starting at 270, the centre of the window, makes the gauge begin scoring on the first
        // step.
        ownAngles.y = 270;
        transform.localEulerAngles = ownAngles;
        temp = target.transform.eulerAngles.z;
        tempScore = 0;
        // Seeds the tick check with the current pending score, so no sound plays until a whole
        // point is gained.
        tempIntScore = settings.TEMP_SCORE;
        state = false;
        timeStop = -1;
    }

    public virtual void FixedUpdate()
    {
        transform.Rotate(new Vector3(0, 0, 1) * 15 * ((controller)target.GetComponent(typeof(controller))).movSpeedR * Time.deltaTime);
        // (90 - y + 270) % 360 equals (360 - y) % 360, which counter-rotates the markers; y 270
        // gives 90, the value OnEnable sets.
        float score1AngleZ = ((90 - transform.localEulerAngles.y) + 270) % 360;
        Vector3 score1Angles = Score_1.transform.localEulerAngles;
        score1Angles.z = score1AngleZ;
        Score_1.transform.localEulerAngles = score1Angles;
    
        float score2AngleZ = ((90 - transform.localEulerAngles.y) + 270) % 360;
        Vector3 score2Angles = Score_2.transform.localEulerAngles;
        score2Angles.z = score2AngleZ;
        Score_2.transform.localEulerAngles = score2Angles;
    
        // The state check turns accruing on only once per entry into the window.
        if (transform.localEulerAngles.y >= 210 && transform.localEulerAngles.y <= 330 && !state)
        {
            state = true;
            Score_1.active = false;
            Score_2.active = true;
        }
        else if (transform.localEulerAngles.y < 210 || transform.localEulerAngles.y > 330)
        {
            if (state)
            {
                closeScore();
            }
        }
        if (state)
        {
            // The rate peaks at the window centre and falls off linearly: y 270 gives 21 points
            // per second, y 240 gives 21 - 10 = 11, and the edges 210 and 330 give 1.
            speedScore = 21 - Mathf.Abs(270 - transform.localEulerAngles.y) / 3;
            Score_2.transform.localScale = new Vector3((startScale.x + (speedScore * 0.01f)), (startScale.y + (speedScore * 0.01f)), (startScale.z + (speedScore * 0.01f)));
            tempScore += (speedScore * Time.deltaTime);
            // Truncation keeps the fraction in tempScore, so 3.7 shows as 3 and the rest carries
            // into the next step.
            settings.TEMP_SCORE = (int)tempScore;
            if (tempIntScore != settings.TEMP_SCORE)
            {
                tempIntScore = settings.TEMP_SCORE;
                mSound.playButtonSound(4);
            }
            if (settings.TEMP_SCORE > 0)
            {
                Text.text = "+" + IntToString(settings.TEMP_SCORE);
            }
        }
        // Each child of ScoreCircle whose name contains "score" is closed first, so its pending
        // score is banked; then every child is deactivated along with its descendants.
        if (Time.time >= timeStop)
        {
            GameObject scoreCircle = GameObject.Find("ScoreCircle");
            foreach (Transform child in scoreCircle.transform)
            {
                if (child.gameObject.name.IndexOf("score") != -1)
                {
                    ((score_complete)child.gameObject.GetComponent(typeof(score_complete))).closeScore();
                }
                child.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public virtual void closeScore()
    {
        state = false;
        Score_1.active = true;
        Score_2.active = false;
        Score_2.transform.localScale = startScale;
        if (settings.TEMP_SCORE > 0)
        {
            // The floating copy is made before Text is cleared below, so Instantiate carries the
            // current "+N" label into it.
            closeTextScore(TextScore);
        }
        tempScore = 0;
        // TEMP_SCORE is shared, so when several gauges close in turn only the first adds a nonzero
        // amount.
        settings.COINS += settings.TEMP_SCORE;
        settings.TEMP_SCORE = 0;
        Text.text = string.Empty;
    }

    /// <summary>
    /// Creates a closse anim text score that rises and closes instant
    /// </summary>
    /// <param name="obj">
    /// Game object to be instantiates and destroyed
    /// </param>
    public virtual void closeTextScore(GameObject obj)
    {
        // Clones the label at its own pose and passes the copy to m_text_score.setDestroy, leaving
        // TextScore itself in place.
        GameObject textScoreObject = (GameObject)UnityEngine.Object.Instantiate(obj, obj.transform.position, obj.transform.rotation);
        ((m_text_score)textScoreObject.GetComponent(typeof(m_text_score))).setDestroy();
    }

    /// <summary>
    /// Convert Int to String
    /// </summary>
    /// <param name="n">
    /// Int to be replaced
    /// </param>
    /// <returns>
    /// The <see cref="System.String"/>
    /// </returns>
    public virtual string IntToString(int n)
    {
        // Whole-number text with each zero swapped for the letter o, so 105 becomes "1o5".
        string someString = n.ToString("f0");
        someString = someString.Replace("0", "o");
        return someString;
    }

    /// <summary>
    /// Sets the countdown off the score close in seconds
    /// </summary>
    /// <param name="time">
    /// Amount in seconds that must pass to close
    /// </param>
    public virtual void setTime(int time)
    {
        // Arms the timed close in FixedUpdate; setTime(3) at Time.time 10 closes all gauges at 13.
        timeStop = (Time.time + time);
    }

}
