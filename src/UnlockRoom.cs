/*
 * Watches static flags shared with the yin and yang sides each frame. When every unlock
 * requirement in both bags is met it marks the room unlocked, and when both interactors also
 * request the next scene it clears those requests and loads nextScene. It also launches the
 * lumberjack, mahjong or rhythm minigame when both interactors set that game's start flag and
 * energy remains, unloading the two side scenes and hiding the canvas. A game already marked won
 * shows a timed notice instead. A request both sides made is cleared whether it is launched or
 * refused, and all start requests are dropped while energy is out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnlockRoom : MonoBehaviour
{
    /// <summary>
    /// Recomputed every frame from the bag requirements, so a value set elsewhere lasts only until
    /// the next Update.
    /// </summary>
    public static bool roomUnlock;
    public string nextScene;
    public string lumberjackScene;
    public string mahjongScene;
    public string rhythmScene;
    public GameObject canvas;
    /// <summary>
    /// Holds the scene name of the last minigame launched; nothing here resets it.
    /// </summary>
    public static string gamePlaying;

    // Yin & Yang Scenes
	public string scene1;
	public string scene2;

    public GameObject gameClearedUI;
    public GameObject noEnergyUI;
    public float UITime = 2;
    /// <summary>
    /// Private, so the inspector cannot change it. It sets how many real-time seconds the no-energy
    /// notice stays up.
    /// </summary>
    private float refillTime = 30;


    // Start is called before the first frame update
    void Start()
    {
        roomUnlock = false;
        if (gameClearedUI != null)
        {
            gameClearedUI.SetActive(false);
        }
        if (noEnergyUI != null)
        {
            noEnergyUI.SetActive(false);
        }
    }


    void Update()
    {

        if (CheckIfReqMetYin() && CheckIfReqMetYang()){
            roomUnlock = true;
            // Both sides must have asked for the next scene. The flags are cleared before loading
            // because static values survive the scene change.
            if (Interactor.yinNextScene && InteractorYang.yangNextScene)
            {
                Interactor.yinNextScene = false;
                InteractorYang.yangNextScene = false;
                SceneManager.LoadScene(nextScene);
            }            
        } else{
            roomUnlock = false;
        }

        if (!EnergyLevel()){
            StartCoroutine(NoEnergyUI(refillTime));
        }
        if (CheckLumberjackStart() && EnergyLevel())
        {
            // Index 0 of gamesWon is the lumberjack game, 1 mahjong and 2 rhythm, matching the
            // checks below.
            if (!GameWon.gamesWon[0])
            {
                // The yin and yang scenes unload asynchronously while the minigame loads
                // additively alongside whatever else stays loaded.
                SceneManager.UnloadSceneAsync(scene1);
                SceneManager.UnloadSceneAsync(scene2);
                SceneManager.LoadScene(lumberjackScene, LoadSceneMode.Additive);
                Interactor.lumberjackStart = false;
                InteractorYang.lumberjackStart = false;
                gamePlaying = lumberjackScene;
                canvas.SetActive(false);
            }else{
                print("you've already cleared this game!");
                StartCoroutine(GameALrClearedUI(UITime));
                Interactor.lumberjackStart = false;
                InteractorYang.lumberjackStart = false;
            }
        }else if (!EnergyLevel()){
            Interactor.lumberjackStart = false;
            InteractorYang.lumberjackStart = false;
        }
        if (CheckMahjongStart() && EnergyLevel())
        {
            if (!GameWon.gamesWon[1])
            {
                SceneManager.UnloadSceneAsync(scene1);
                SceneManager.UnloadSceneAsync(scene2);
                SceneManager.LoadScene(mahjongScene, LoadSceneMode.Additive);
                Interactor.mahjongStart = false;
                InteractorYang.mahjongStart = false;
                gamePlaying = mahjongScene;
                canvas.SetActive(false);
            }else
            {
                print("you've already cleared this game!");
                StartCoroutine(GameALrClearedUI(UITime));
                Interactor.mahjongStart = false;
                InteractorYang.mahjongStart = false;
            }
        }else if (!EnergyLevel()){
            Interactor.mahjongStart = false;
            InteractorYang.mahjongStart = false;
        }

        if (CheckRhythmStart() && EnergyLevel())
        {
            if (!GameWon.gamesWon[2])
            {
                SceneManager.UnloadSceneAsync(scene1);
                SceneManager.UnloadSceneAsync(scene2);
                SceneManager.LoadScene(rhythmScene, LoadSceneMode.Additive);
                Interactor.rhythmStart = false;
                InteractorYang.rhythmStart = false;
                gamePlaying = rhythmScene;
                canvas.SetActive(false);
            }else{
                print("you've already cleared this game!");
                StartCoroutine(GameALrClearedUI(UITime));
                Interactor.rhythmStart = false;
                InteractorYang.rhythmStart = false;
            }
        }else if (!EnergyLevel()){
            Interactor.rhythmStart = false;
            InteractorYang.rhythmStart = false;
        }
        
    }


    private bool CheckIfReqMetYin()
    {
        // An empty requirement array counts as met, since the loop never runs and the method
        // returns true.
        for (int i = 0; i < BagSelectorYin.unlockReqMet.Length; i++)
        {
            if (BagSelectorYin.unlockReqMet[i] == false)
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckIfReqMetYang()
    {
        for (int i = 0; i < BagSelectorYang.unlockReqMet.Length; i++)
        {
            if (BagSelectorYang.unlockReqMet[i] == false)
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckLumberjackStart()
    {
        // A game starts only when both sides set its flag. For example, Interactor true and
        // InteractorYang false returns false, and with energy left Update leaves both flags as
        // they are.
        if (Interactor.lumberjackStart == false || InteractorYang.lumberjackStart == false)
        {
            return false;
        }
        print("lumberjack start");
        return true;
    }

    private bool CheckMahjongStart()
    {
        if (Interactor.mahjongStart == false || InteractorYang.mahjongStart == false)
        {
            return false;
        }
        print("mahjong start");
        return true;
    }

    private bool CheckRhythmStart()
    {
        if (Interactor.rhythmStart == false || InteractorYang.rhythmStart == false)
        {
            return false;
        }
        print("rhythm start");
        return true;
    }

    /// <summary>
    /// Uses scaled time, unlike the real-time wait in NoEnergyUI, so a zero timeScale would keep
    /// the notice on screen.
    /// </summary>
    IEnumerator GameALrClearedUI(float time){
        gameClearedUI.SetActive(true);
        yield return new WaitForSeconds(time);
        gameClearedUI.SetActive(false);
    }

    /// <summary>
    /// Energy remains unless both gameLost flags are set.
    /// </summary>
    public bool EnergyLevel(){
        // Example: gameLost {true,false} fails this first test, but the flags differ, so energy
        // remains; only {true,true} returns false.
        if (Energy.gameLost[1] == false && Energy.gameLost[0] == false){
            return true;
        }else if (Energy.gameLost[0] != Energy.gameLost[1]){
            return true;
        }else if (Energy.gameLost[0] == true && Energy.gameLost[1]){
            Debug.Log("no energy");
            WaitSec(10);
            return false;
        }else{
            Debug.Log("energy error");
            return false;
        }
    }

    IEnumerator WaitSec(float time){
        yield return new WaitForSecondsRealtime (time);
        Debug.Log("done");
    }

    /// <summary>
    /// Uses real time, so the notice stays up for refillTime seconds even when timeScale pauses the
    /// game.
    /// </summary>
    IEnumerator NoEnergyUI(float time){
        noEnergyUI.SetActive(true);
        yield return new WaitForSecondsRealtime (time);
        noEnergyUI.SetActive(false);
    }

}
