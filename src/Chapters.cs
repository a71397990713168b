/*
 * Chapter-select handlers: each public method replaces the current scene with the scene named in
 * its matching Inspector field, so each button's click event must point at the handler whose field
 * holds the intended scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Chapters : MonoBehaviour
{
    public string roomScene;
    public string HouseScene;
    public string streetScene;
    public string shifuScene;
    public string competitionScene;

    public void OnRoomClick() {
        SceneManager.LoadScene(roomScene);
    }

    public void OnHouseClick() {
        SceneManager.LoadScene(HouseScene);
    }

    public void OnStreetClick() {
        SceneManager.LoadScene(streetScene);
    }

    public void OnShifuClick() {
        SceneManager.LoadScene(shifuScene);
    }

    public void OnCompClick() {
        SceneManager.LoadScene(competitionScene);
    }
}
