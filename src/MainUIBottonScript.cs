/*
 * Handles clicks for every main-menu and end-of-run button, with btnType choosing the action. Each
 * action drives the stage value in mainUIScript. Opening a panel records the current stage in
 * lastStage, slides the new panel in, slides out the panel for the old stage, and sets the new
 * stage. A back button restores lastStage and slides that panel back in. Every action checks the
 * current stage first, so a click from the wrong screen does nothing. Ranking buttons are enabled
 * only while the ranking client reports it is ready.
 */
using UnityEngine;

public class MainUIBottonScript : MonoBehaviour {

	public enum MainUIBottonType{Store,StoreBack,
                             Skill,SkillBack,
                             Go,
                             Ranking,RankingBack,
                             Options,OptionsBack,
                             SetNameBack,
                             Restart,MainMenu,EndRanking};

	public MainUIBottonType btnType;

    /// <summary>
    /// Polled every frame; only Ranking and EndRanking buttons are changed, and other types keep
    /// their enabled state.
    /// </summary>
    void Update()
    {
        switch (btnType)
        {
            case MainUIBottonType.Ranking:
            case MainUIBottonType.EndRanking:
                if (!UIRankingScript.instance.UserResponseReady)
                {
                    GetComponent<UIButton>().isEnabled = false;

                }
                else
                {
                    GetComponent<UIButton>().isEnabled = true;

                }
                break;
        }
     
    }
    void OnClick()
    {
        switch (btnType)
        {
            case MainUIBottonType.Store:
                // The store screen's stage is "ready"; the store opens only from main.
                if (mainUIScript.instance.stage != mainUIScript.UIState.main)
                    return;

                GameMainScript.main.playSound(GameMainScript.main.sound[0]);

                mainUIScript.instance.StoreUI_In();
                mainUIScript.instance.mainBtn_Out();

                mainUIScript.instance.stage = mainUIScript.UIState.ready;
                break;

            case MainUIBottonType.StoreBack:
               

                if (mainUIScript.instance.stage == mainUIScript.UIState.ready)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
                
                    mainUIScript.instance.StoreUI_Out();
                    mainUIScript.instance.mainBtn_In();
                    mainUIScript.instance.stage = mainUIScript.UIState.main;
                }

                break;

            case MainUIBottonType.Ranking:
                // Ignored when the ranking panel is already open or during reward.
                if (mainUIScript.instance.stage == mainUIScript.UIState.ranking||mainUIScript.instance.stage == mainUIScript.UIState.reward)
                    return;

                GameMainScript.main.playSound(GameMainScript.main.sound[0]);
                
                        // Must be saved before stage is overwritten below, because RankingBack
                        // returns to it.
                        mainUIScript.instance.lastStage = mainUIScript.instance.stage;
                        mainUIScript.instance.RankingUI_In();

                        switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                             mainUIScript.instance.mainBtn_Out();
        
                            break;
                        case mainUIScript.UIState.ready:
                             mainUIScript.instance.StoreUI_Out();
                            break;
                        case mainUIScript.UIState.skill:
                             mainUIScript.instance.SkillUI_Out();
                            break;

                        case mainUIScript.UIState.ranking:
                             mainUIScript.instance.RankingUI_Out();
                            break;
                        case mainUIScript.UIState.options:
                             mainUIScript.instance.OptionsUI_Out();
                            break;

                        }
                        mainUIScript.instance.stage=mainUIScript.UIState.ranking;

                break;

            case MainUIBottonType.RankingBack:
                if (mainUIScript.instance.stage == mainUIScript.UIState.ranking)
                {

					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
                    // lastStage holds only one level. Example: Ranking from main, then Skill from
                    // ranking, then SkillBack leaves stage and lastStage both at ranking;
                    // RankingBack then goes to main instead of reopening ranking.
                    if (mainUIScript.instance.stage == mainUIScript.instance.lastStage)
                    {
                        mainUIScript.instance.stage = mainUIScript.UIState.main;

                    }
                    else
                    {
                        mainUIScript.instance.stage = mainUIScript.instance.lastStage;
                    }

                    mainUIScript.instance.RankingUI_Out();

                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                            mainUIScript.instance.mainBtn_In();
                            break;
                        case mainUIScript.UIState.ready:
                            mainUIScript.instance.StoreUI_In();
                            break;
                        case mainUIScript.UIState.skill:
                            mainUIScript.instance.SkillUI_In();
                            break;

                        case mainUIScript.UIState.ranking:
                            mainUIScript.instance.RankingUI_In();
                            break;
                        case mainUIScript.UIState.options:
                            mainUIScript.instance.OptionsUI_In();
                            break;

                    }
                }
                else if(mainUIScript.instance.stage == mainUIScript.UIState.endRanking)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
					mainUIScript.instance.RankingUI_Out();
                    mainUIScript.instance.EndBoard_In();
                    mainUIScript.instance.stage = mainUIScript.UIState.endBoard;

                }

                break;

            case MainUIBottonType.Skill:
                // Same flow as Ranking: ignored when already open or during reward.
                if (mainUIScript.instance.stage == mainUIScript.UIState.skill || mainUIScript.instance.stage == mainUIScript.UIState.reward)
                    return;

                GameMainScript.main.playSound(GameMainScript.main.sound[0]);


					mainUIScript.instance.lastStage = mainUIScript.instance.stage;

					mainUIScript.instance.SkillUI_In();

                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                             mainUIScript.instance.mainBtn_Out();

                            break;
                        case mainUIScript.UIState.ready:
                             mainUIScript.instance.StoreUI_Out();
                            break;
                        case mainUIScript.UIState.skill:
                             mainUIScript.instance.SkillUI_Out();
                            break;
                        case mainUIScript.UIState.ranking:
                             mainUIScript.instance.RankingUI_Out();
                            break;
                        case mainUIScript.UIState.options:
                             mainUIScript.instance.OptionsUI_Out();
                            break;

                    }
                    mainUIScript.instance.stage = mainUIScript.UIState.skill;

                break;

            case MainUIBottonType.SkillBack:
                if (mainUIScript.instance.stage == mainUIScript.UIState.skill)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
                    if (mainUIScript.instance.stage == mainUIScript.instance.lastStage)
                    {
                        mainUIScript.instance.stage = mainUIScript.UIState.main;

                    }
                    else
                    {
                        mainUIScript.instance.stage = mainUIScript.instance.lastStage;
                    }

                    mainUIScript.instance.SkillUI_Out();

                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                            mainUIScript.instance.mainBtn_In();
                            break;
                        case mainUIScript.UIState.ready:
                            mainUIScript.instance.StoreUI_In();
                            break;
                        case mainUIScript.UIState.skill:
                            mainUIScript.instance.SkillUI_In();
                            break;
                        case mainUIScript.UIState.ranking:
                            mainUIScript.instance.RankingUI_In();
                            break;
                        case mainUIScript.UIState.options:
                            mainUIScript.instance.OptionsUI_In();
                            break;

                    }
                }
                break;

            case MainUIBottonType.Options:
                 // The inner switch has no options case, because the guard already returns in that
                 // stage.
                 if (mainUIScript.instance.stage == mainUIScript.UIState.options || mainUIScript.instance.stage == mainUIScript.UIState.reward)
                    return;

                GameMainScript.main.playSound(GameMainScript.main.sound[0]);


					mainUIScript.instance.lastStage = mainUIScript.instance.stage;

					mainUIScript.instance.OptionsUI_In();
					
                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                             mainUIScript.instance.mainBtn_Out();

                            break;
                        case mainUIScript.UIState.ready:
                             mainUIScript.instance.StoreUI_Out();
                            break;
                        case mainUIScript.UIState.skill:
                             mainUIScript.instance.SkillUI_Out();
                            break;
                        case mainUIScript.UIState.ranking:
                             mainUIScript.instance.RankingUI_Out();
                            break;


                    }
                    mainUIScript.instance.stage = mainUIScript.UIState.options;

                

                break;

            case MainUIBottonType.OptionsBack:
                if (mainUIScript.instance.stage == mainUIScript.UIState.options)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
                    if (mainUIScript.instance.stage == mainUIScript.instance.lastStage)
                    {
                        mainUIScript.instance.stage = mainUIScript.UIState.main;

                    }
                    else
                    {
                        mainUIScript.instance.stage = mainUIScript.instance.lastStage;
                    }

                    mainUIScript.instance.OptionsUI_Out();
                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                            mainUIScript.instance.mainBtn_In();
                            break;
                        case mainUIScript.UIState.ready:
                            mainUIScript.instance.StoreUI_In();
                            break;
                        case mainUIScript.UIState.skill:
                            mainUIScript.instance.SkillUI_In();
                            break;
                        case mainUIScript.UIState.ranking:
                            mainUIScript.instance.RankingUI_In();
                            break;

                    }
                    // After the options panel closes, the ranking name is passed by reference to
                    // the ranking client's editName.
                    GameMainScript.main.rankingClientScript.editName(ref UIRankingScript.instance.userName);
                }
                break;
            
            case MainUIBottonType.SetNameBack:
                // Closes the name panel by scaling it to zero over 0.5 seconds and returns to
                // lastStage. The entered name goes to firstEditName, and setNameDone is marked.
                if (mainUIScript.instance.stage == mainUIScript.UIState.setName)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[1]);
                    mainUIScript.instance.stage = mainUIScript.instance.lastStage;

                    TweenScale ts= TweenScale.Begin(mainUIScript.instance.SetName,0.5f,Vector3.zero);
                    ts.method = UITweener.Method.EaseInOut;


                    switch (mainUIScript.instance.stage)
                    {
                        case mainUIScript.UIState.main:
                            mainUIScript.instance.mainBtn_In();
                            break;
                        case mainUIScript.UIState.ready:
                            mainUIScript.instance.StoreUI_In();
                            break;
                        case mainUIScript.UIState.skill:
                            mainUIScript.instance.SkillUI_In();
                            break;
                        case mainUIScript.UIState.ranking:
                            mainUIScript.instance.RankingUI_In();
                            break;

                    }

                    GameMainScript.main.rankingClientScript.firstEditName(ref mainUIScript.instance.userName, ref UIRankingScript.instance.userName);
                 
                    mainUIScript.instance.setNameDone = true;
                }

                break;
            case MainUIBottonType.Restart:
                // Restart acts only from the end board. It opens the store ("ready"), sets the
                // game status back to MainUI, clears and hides the ending animation, and shows
                // FixButton again.
                if(mainUIScript.instance.stage == mainUIScript.UIState.endBoard)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[0]);

                    
                    mainUIScript.instance.EndBackGround.SetActive(false);

                    mainUIScript.instance.EndBoard_Out();
                    mainUIScript.instance.StoreUI_In();
					

					

					mainUIScript.instance.stage = mainUIScript.UIState.ready;
                    GameMainScript.main.gameStatus = GameStatus.MainUI;

                    UIEndboardScript.instance.endingAnimation.clearList();
                    UIEndboardScript.instance.endingAnimation.gameObject.SetActive(false);

                    mainUIScript.instance.FixButton.SetActive(true);
                }
                break;
            case MainUIBottonType.MainMenu:
                // Same cleanup as Restart, but it returns to the main buttons instead of the
                // store.
                if (mainUIScript.instance.stage == mainUIScript.UIState.endBoard)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[0]);

                    mainUIScript.instance.EndBackGround.SetActive(false);
                    mainUIScript.instance.EndBoard_Out();
                    mainUIScript.instance.mainBtn_In();

					mainUIScript.instance.stage = mainUIScript.UIState.main;
                    GameMainScript.main.gameStatus = GameStatus.MainUI;

                    UIEndboardScript.instance.endingAnimation.clearList();
                    UIEndboardScript.instance.endingAnimation.gameObject.SetActive(false);

                    mainUIScript.instance.FixButton.SetActive(true);
                }
                break;
            case MainUIBottonType.EndRanking:
                // Opens the ranking from the end board in the endRanking stage, which RankingBack
                // maps back to the end board.
                if (mainUIScript.instance.stage == mainUIScript.UIState.endBoard)
                {
					GameMainScript.main.playSound(GameMainScript.main.sound[0]);
                    mainUIScript.instance.EndBoard_Out();
                    mainUIScript.instance.RankingUI_In();
                    mainUIScript.instance.stage = mainUIScript.UIState.endRanking;

                }
                break;
        }
        
    }

}
