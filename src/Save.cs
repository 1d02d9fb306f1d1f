/*
 * Each frame outside the Result scene, copies the stage number minus one into static Score so the
 * value carries into Result; the Title scene sets playTutorial.
 */
using UnityEngine;

public class Save : MonoBehaviour {
    public static int Score;
    public static bool playTutorial;

	void Start () {
        Score = 0 ;
	}
	
	void Update ()
    {
        // 現在のシーンがリザルトならセーブに入れない
        if (Application.loadedLevelName != "Result")
        {
            Stage stage = GameObject.Find("Stage").GetComponent<Stage>();
            Score = stage.GetStageNum() - 1;

        }

        if (Application.loadedLevelName == "Title")
        {

            playTutorial = true;

        }

	}
}
