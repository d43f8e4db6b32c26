/*
 * Shows one ControlClick value in this object's Text; the state field picks time, stage, score or
 * hint count. Start writes the first text and Update keeps it current. Time and hints refresh
 * every frame, while stage and score refresh only when their ControlClick flags are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScript : MonoBehaviour
{
    public enum State
    {
        time,
        Stage,
        Score,
        Hint,
    }
    public State state;

    private int sec;
    private int minutes;

    void Start()
    {

        if (state == State.time)
        {
            // Formats the time as "0m : ss": time 75 gives "01 : 15" and time 65 pads to "01 :
            // 05". The leading 0 is always added, so 10 minutes shows as "010".
            minutes = (int)(ControlClick.time / 60);
            sec = (int)(ControlClick.time % 60);
            if (sec < 10)
            {
                this.gameObject.GetComponent<Text>().text = "0" + minutes + " : " + "0" + ControlClick.time % 60;
            }
            else
            {
                this.gameObject.GetComponent<Text>().text = "0" + minutes + " : " + ControlClick.time % 60;
            }
        }
        else if (state == State.Stage)
        {
            this.gameObject.GetComponent<Text>().text = "Stage " + ControlClick.level;
        }
        else if (state == State.Score)
        {
            this.gameObject.GetComponent<Text>().text = string.Empty + ControlClick.score;
        }
        else if (state == State.Hint)
        {
            this.gameObject.GetComponent<Text>().text = string.Empty + ControlClick.numHint;
        }
    }

    void Update()
    {
        if (state == State.time)
        {
            minutes = (int)(ControlClick.time / 60);
            sec = (int)(ControlClick.time % 60);
            if (sec < 10)
            {
                this.gameObject.GetComponent<Text>().text = "0" + minutes + " : " + "0" + ControlClick.time % 60;
            }
            else
            {
                this.gameObject.GetComponent<Text>().text = "0" + minutes + " : " + ControlClick.time % 60;
            }
        }
        else if (state == State.Stage)
        {
            // The flag is not cleared here, so the text is rewritten every frame while the flag
            // stays set.
            if (ControlClick.isUpdateStage)
            {
                this.gameObject.GetComponent<Text>().text = "Stage " + ControlClick.level;
            }
        }
        else if (state == State.Score)
        {
            if (ControlClick.isUpdateScore)
            {
                this.gameObject.GetComponent<Text>().text = string.Empty + ControlClick.score;
                // Clearing the flag makes this a one-time refresh. With several Score texts, only
                // those that run before the flag is cleared in that frame get updated.
                ControlClick.isUpdateScore = false;
            }
        }
        else if (state == State.Hint)
        {
            // The hint count is rewritten every frame without checking a flag.
            this.gameObject.GetComponent<Text>().text = string.Empty + ControlClick.numHint;
        }
    }
}
