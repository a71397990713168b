using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangEButton : MonoBehaviour
{
    public string sceneName; 
    public Image popupImage; 
    public TMP_Text[] popupTexts;
    private bool imageActive = false;
    private bool hasPressedH = false;
   private void Start()
{
    // Hide popup image and texts at the start
    popupImage.enabled = false;
    foreach (var text in popupTexts)
    {
        text.enabled = false;
    }
}

private void Update()
{
    // The first H press only opens the popup and a second H press loads the scene, so an
    // accidental press never changes scene.
    if (Input.GetKeyDown(KeyCode.H))
    {
        if (!hasPressedH)
        {
            TogglePopup();
            hasPressedH = true;
        }
        else
        {
            // Second press: Load the scene
            LoadScene();
        }
    }
    // If Escape key is pressed and popup image is active, close the popup
    else if (Input.GetKeyDown(KeyCode.Escape) && imageActive)
    {
        // Escape closes the popup and clears hasPressedH, so the next H starts the two-press
        // sequence over.
        TogglePopup();
        hasPressedH = false;
    }
}


    public void TogglePopup()
    {
        // Toggle imageActive boolean
        imageActive = !imageActive;

        // Toggle visibility of popup image and texts
        popupImage.enabled = imageActive;
        foreach (var text in popupTexts)
        {
            text.enabled = imageActive;
        }
    }


    public void LoadScene(){
        SceneManager.LoadScene(sceneName);
    }
}
