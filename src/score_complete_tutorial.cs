/*
 * Tutorial gauge that spins at controller_tutorial's movSpeedR and accrues settings.TEMP_SCORE
 * while its local Y angle is between 210 and 330. On close it clears that pending score without
 * adding it to settings.COINS. Its timed close is fixed at five seconds after OnEnable.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class score_complete_tutorial : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Game object for the 10 prefab
    /// </summary>
    public GameObject Score_1;
    /// <summary>
    /// Game object for the + 10 prefab
    /// </summary>
    public GameObject Score_2;
    /// <summary>
    /// Game object for the + 10 prefab
    /// </summary>
    public GameObject TextScore;
    /// <summary>
    /// Text mesh reference for Text Score
    /// </summary>
    private TextMesh Text;
    private Vector3 startRotation;
    private Vector3 startScale;
    private float temp;
    private float tempScore;
    private float speedScore;
    private bool state;
    private Sound mSound;
    /// <summary>
    /// Set in OnEnable to five seconds after enabling; once Time.time reaches it, FixedUpdate
    /// closes every gauge under ScoreCircle.
    /// </summary>
    private float timeStop;

    public virtual void Start()
    {
        Text = (TextMesh)TextScore.GetComponent(typeof(TextMesh));
        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
    }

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
        startScale = Score_2.transform.localScale;
        startRotation = transform.localEulerAngles;
        Vector3 ownAngles = transform.localEulerAngles;
        ownAngles.y = 270;
        // Begins at 270, the window centre, so scoring starts on the first step at the top rate.
        transform.localEulerAngles = ownAngles;
        temp = target.transform.eulerAngles.z;
        tempScore = 0;
        state = false;
        timeStop = Time.time + 5;
    }

    public virtual void FixedUpdate()
    {
        transform.Rotate(new Vector3(0, 0, 1) * 15 * ((controller_tutorial)target.GetComponent(typeof(controller_tutorial))).movSpeedR * Time.deltaTime);
        // (360 - y) % 360 counter-rotates the markers; y 270 gives 90, matching OnEnable.
        float score1AngleZ = ((90 - transform.localEulerAngles.y) + 270) % 360;
        Vector3 score1Angles = Score_1.transform.localEulerAngles;
        score1Angles.z = score1AngleZ;
        Score_1.transform.localEulerAngles = score1Angles;
    
        float score2AngleZ = ((90 - transform.localEulerAngles.y) + 270) % 360;
        Vector3 score2Angles = Score_2.transform.localEulerAngles;
        score2Angles.z = score2AngleZ;
        Score_2.transform.localEulerAngles = score2Angles;
    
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
            // Steeper curve than the main gauge: y 270 gives 31 points per second, y 250 gives 31
            // - 10 = 21, and the edges 210 and 330 give 1.
            speedScore = 31 - Mathf.Abs(270 - transform.localEulerAngles.y) / 2;
            Score_2.transform.localScale = new Vector3((startScale.x + (speedScore * 0.01f)), (startScale.y + (speedScore * 0.01f)), (startScale.z + (speedScore * 0.01f)));
            // Pending score before this step, compared afterwards so the tick plays only when the
            // whole number changes.
            int lastScore = settings.TEMP_SCORE;
            // Dividing by Time.timeScale keeps accrual at speedScore per real second: at timeScale
            // 0.5, fixed steps come half as often and each adds twice as much.
            tempScore += speedScore * Time.deltaTime / Time.timeScale;
            settings.TEMP_SCORE = (int)tempScore;
            if (settings.TEMP_SCORE > 0)
            {
                Text.text = "+" + IntToString(settings.TEMP_SCORE);
                if (settings.TEMP_SCORE != lastScore) mSound.playButtonSound(4);
            }
        }
        // Children of ScoreCircle whose names contain "score" are closed before each child is
        // deactivated along with its descendants.
        if (Time.time >= timeStop)
        {
            GameObject scoreCircle = GameObject.Find("ScoreCircle");
            foreach (Transform child in scoreCircle.transform)
            {
                if (child.gameObject.name.IndexOf("score") != -1)
                {
                    ((score_complete_tutorial)child.gameObject.GetComponent(typeof(score_complete_tutorial))).closeScore();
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
        // The floating "+N" copy is spawned before Text is cleared, so the copy keeps the label.
        if (settings.TEMP_SCORE > 0)
        {
            closeTextScore(TextScore);
        }
        tempScore = 0;
        // The pending score is discarded here, not added to settings.COINS.
        settings.TEMP_SCORE = 0;
        Text.text = string.Empty;
    }

    public virtual void closeTextScore(GameObject obj)
    {
        // Clones TextScore at its own pose and passes the copy to m_text_score.setDestroy.
        GameObject textScoreObject = (GameObject)UnityEngine.Object.Instantiate(obj, obj.transform.position, obj.transform.rotation);
        ((m_text_score)textScoreObject.GetComponent(typeof(m_text_score))).setDestroy();
    }

    public virtual string IntToString(int n)
    {
        // Zeros become the letter o, so 30 becomes "3o".
        string text = n.ToString("f0");
        text = text.Replace("0", "o");
        return text;
    }

}
