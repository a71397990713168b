/*
 * Adds each frame's scaled time, and once the total passes delayBeforeLoading (ten seconds by
 * default) loads the named scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelAfterTime : MonoBehaviour
{
    [SerializeField] private float delayBeforeLoading = 10f;
    [SerializeField] private string sceneNametoLoad;
    private float timeElapsed;

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;

        if(timeElapsed > delayBeforeLoading)
        {
            SceneManager.LoadScene(sceneNametoLoad);
        }
    }
}
