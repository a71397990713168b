using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public string scene1;
    public string scene2;
    // Start is called before the first frame update
    void Start()
    {
        // Both scenes are added on top of the current one, so all three run together.
        SceneManager.LoadScene(scene1, LoadSceneMode.Additive);
        SceneManager.LoadScene(scene2, LoadSceneMode.Additive);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
