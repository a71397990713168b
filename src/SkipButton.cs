using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads sceneName in single mode, replacing every loaded scene.
/// </summary>
public class SkipButton : MonoBehaviour
{
    public string sceneName;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Skip()
    {
        SceneManager.LoadScene(sceneName);
    }
}
