/*
 * Menu button handlers that load the prologue in the background, open the merged scene directly,
 * or quit the built player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartGame(){
        SceneManager.LoadSceneAsync("Prologue");
    }

    public void EnterGame(){
        SceneManager.LoadScene("MergeScene");
    }

    public void QuitGame(){
        Application.Quit();
    }


    }
