using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

/// <summary>
/// Plays the ending video and returns to the menu when the video finishes.
/// </summary>
public class EpilogueController : MonoBehaviour
{
    public string mainMenuSceneName; // Assign the name of your main menu scene in the Inspector
    private VideoPlayer videoPlayer;

    void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        // Listen for the video finishing
        videoPlayer.loopPointReached += OnVideoFinished;
    }

    void OnVideoFinished(VideoPlayer vp)
    {
        // Load the main menu scene when the video finishes
        if (!string.IsNullOrEmpty(mainMenuSceneName))
        {
            SceneManager.LoadScene(mainMenuSceneName);
        }
        else
        {
            Debug.LogWarning("Main menu scene name is not assigned!");
        }
    }
}
