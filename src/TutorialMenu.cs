/*
 * Pages through a tutorial panel of four pages (control, inventory, energy and happiness) that
 * Start finds by child name under tutorialmenu. Each button handler activates exactly one page and
 * deactivates the other three. The page shown therefore depends only on the last button clicked,
 * not on the page before it. HomeBut hides the panel and all pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialMenu : MonoBehaviour
{

    public GameObject tutorialmenu;
    private GameObject tut_control;
    private GameObject tut_bag;
    private GameObject tut_energy;
    private GameObject tut_happiness;
    private GameObject tut_panel;

    // Start is called before the first frame update
    void Start()
    {
        // Find looks only at direct children with these exact names. If one is missing, reading
        // .gameObject throws here, and the handlers would later hit unassigned fields.
        tut_panel = tutorialmenu.transform.Find("Tutorial Panel").gameObject;
        tut_control = tutorialmenu.transform.Find("Control").gameObject;
        tut_bag = tutorialmenu.transform.Find("Inventory").gameObject;
        tut_energy = tutorialmenu.transform.Find("Energy").gameObject;
        tut_happiness = tutorialmenu.transform.Find("Happiness").gameObject;

    }

    /// <summary>
    /// Always opens on the control page, wherever the tutorial was left.
    /// </summary>
    public void TutorialClicked(){
        tut_panel.SetActive(true);
        tut_control.SetActive(true);
        tut_bag.SetActive(false);
        tut_energy.SetActive(false);
        tut_happiness.SetActive(false);
    }
        public void PrevBut1(){
        tut_control.SetActive(true);
        tut_bag.SetActive(false);
        tut_energy.SetActive(false);
        tut_happiness.SetActive(false);
    }

        public void NextBut1(){
        tut_control.SetActive(false);
        tut_bag.SetActive(true);
        tut_energy.SetActive(false);
        tut_happiness.SetActive(false);
    }
        public void NextBut2(){
        tut_control.SetActive(false);
        tut_bag.SetActive(false);
        tut_energy.SetActive(true);
        tut_happiness.SetActive(false);
    }
        public void NextBut3(){
        tut_control.SetActive(false);
        tut_bag.SetActive(false);
        tut_energy.SetActive(false);
        tut_happiness.SetActive(true);
    }
    public void HomeBut(){
        tut_panel.SetActive(false);
        tut_control.SetActive(false);
        tut_bag.SetActive(false);
        tut_energy.SetActive(false);
        tut_happiness.SetActive(false);
    }

}
