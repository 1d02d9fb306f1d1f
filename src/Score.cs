/*
 * Each frame, reads the Stage's stage number and sets score to that number minus one, or to 0 when
 * the stage number is 0.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    private int score;

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update()
    {
        Stage stage = GameObject.Find("Stage").GetComponent<Stage>();
        // Keeps stage 0 from producing a score of -1.
        if (stage.GetStageNum() == 0)
        {
            score = 0;
        }
        else
        {
            score = stage.GetStageNum() - 1;
        }

        if (score < 10)
        {

        }
        else if (10 <= score && score < 100)
        {
            int numtensdigit = score / 10;
            int numunitsdigit = score - numtensdigit * 10;
        }
    }
}
