/*
 * Records a finished play in the save data on entry and sets the tutorial flag the first time. On
 * the first Update it shows the game-over screen, then may open a ranking sign-up dialog or make a
 * one-time review request. Each change is saved at once.
 */
using UnityEngine;

public class GameState_GameOver : State<GameController> {

    bool m_Flag;
	
	public override void OnEnter(){
        m_Flag = false;

        {
            CustomSaveData.save_field.playGameCount++;
            CustomSaveData.Save();
        }

        if (!CustomSaveData.save_field.tutorialFlag) {
            CustomSaveData.save_field.tutorialFlag = true;
            CustomSaveData.Save();
        }
	}
	
	public override void OnExit(){
	}
	
	void Update(){
        if (!m_Flag) {

            int _Score = 100;//Total score
            string _Heart = "10";//Remaining heart
            Stage _Stage = GameObject.Find("Stage").GetComponent<Stage>();
            _Score = (_Stage.GetStageNum() - 1);
            App.UI.CreateOver(_Score, _Heart, true);

            if (CustomSaveData.save_field.playGameCount > 1 && _Score == SaveData.SystemSaveData.CurrentRankingPoint && string.IsNullOrEmpty(SaveData.SystemSaveData.UserName)) {
                if (string.IsNullOrEmpty(SaveData.SystemSaveData.UserName)) {
                    //register to ranking
                    App.UI.RegisterRanking.SetActionPushOKButton(delegate() {
                        App.UI.FadeOut(delegate() {
                            App.State.Change(ApplicationManager.STATE.RANKING);
                        }, 1f);
                    });
                    App.UI.RegisterRanking.SetActionPushCancelButton(null);
                    App.UI.RegisterRanking.Open();
                }
            }
            else if (CustomSaveData.save_field.playGameCount > 4 && SaveData.SystemSaveData.CurrentRankingPoint > 35 && !CustomSaveData.save_field.reviewFlag) {
                //review
                CustomSaveData.save_field.reviewFlag = true;
                // The flag is saved before Native.goReview is called, so the review is never
                // offered again once reached.
                CustomSaveData.Save();
                Native.goReview();
            }

            m_Flag = true;
        }
	}
}
