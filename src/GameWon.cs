/*
 * Tracks which minigames have been cleared in static flags that survive scene loads. A minigame
 * calls GameCleared, which records the win and raises newGameWon; the next Update reacts once.
 * While games remain, it unloads the finished game's additive scenes, shows the canvas again and
 * re-adds scene1 and scene2; when all are cleared, it loads nextScene on its own.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameWon : MonoBehaviour
{
    /// <summary>
    /// Slots: 0 lumberjack, 1 mahjong, 2 rhythm.
    /// </summary>
    public static bool[] gamesWon = new bool[3];
    public static bool newGameWon = false;
    public int gamesRequired = 2;
    public string nextScene;

    public string scene1;

    public string scene2;
    public string lumberJackScene;
    public string lumberJackYin;
    public string lumberJackYang;
    public string blankScene;
    public string mahjongScene;
    public string mahjongScene2;
    public string rhythmScene;
    public GameObject canvas;

    static string currentGame;
    // Start is called before the first frame update
    void Start()
    {
        // A full set from an earlier run is cleared so a new run starts over.
        if (gamesWon[0] && gamesWon[1] && gamesWon[2]) {
            for (int i = 0; i < gamesWon.Length; i++) {
                gamesWon[i] = false;
                print(gamesWon[i]);
            }
        }
        // With two games required, the rhythm slot counts as already won, so clearing the other
        // two completes the set.
        if (gamesRequired == 2) {
            gamesWon[2] = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (newGameWon) {
            if (!CheckGamesCleared()) {
                if (currentGame == "lumberjack") {
                    SceneManager.UnloadSceneAsync(lumberJackScene);
                    SceneManager.UnloadSceneAsync(lumberJackYin);
                    SceneManager.UnloadSceneAsync(lumberJackYang);
                    SceneManager.UnloadSceneAsync(blankScene);
                    canvas.SetActive(true);
                    print(gamesWon[0]);
                }
                else if (currentGame == "mahjong") {
                    print(currentGame);
                    SceneManager.UnloadSceneAsync(mahjongScene2);
                    print(gamesWon[1]);
                    canvas.SetActive(true);
                }
                else if (currentGame == "rhythm") {
                    print(currentGame);
                    SceneManager.UnloadSceneAsync(rhythmScene);
                    canvas.SetActive(true);
                }
                print(gamesWon[2]);
                
                // Additive loads keep this scene and its canvas alive under the re-added scenes.
                SceneManager.LoadScene(scene1, LoadSceneMode.Additive);
                SceneManager.LoadScene(scene2, LoadSceneMode.Additive);
            }
            else if (CheckGamesCleared()) {
                SceneManager.LoadScene(nextScene);
            }
            // Cleared so each call to GameCleared is handled in only one frame.
            newGameWon = false;
        }
    }

    /// <summary>
    /// An unknown name sets no slot but still triggers the Update handling, with no matching unload
    /// branch.
    /// </summary>
    public static void GameCleared(string gameName) {
        if (gameName == "lumberjack") {
            gamesWon[0] = true;
        } else if (gameName == "mahjong") {
            gamesWon[1] = true;
        } else if (gameName == "rhythm") {
            gamesWon[2] = true;
        }
        currentGame = gameName;
        newGameWon = true;
    }

    /// <summary>
    /// True only when every slot is set.
    /// </summary>
    bool CheckGamesCleared() {
        foreach (bool thisBool in gamesWon) {
            if (!thisBool) {
                return false;
            }
        }
        return true;
    }
}
