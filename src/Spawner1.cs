/*
 * Mirrors the Yin spawner for Yang: the same track layout shifted 10 units right, scrolled by the
 * left and right arrows, with its own static step counter.
 */
using UnityEngine;

public class Spawner1 : MonoBehaviour
{
    public GameObject obstacle;
    public GameObject winBar;
    public int numberOfObjectsToSpawn = 20;
    public Sprite obsSprite;
    public static int counter;
    // Start is called before the first frame update
void Start()
    {
        int r;
        int y = numberOfObjectsToSpawn * -3 - 1;
        for(int i = 0; i < numberOfObjectsToSpawn; i++){
            r = (Random.Range(0 , 2) * 2 - 1) * 2;
            GameObject spawned = Instantiate(obstacle, transform.position, transform.rotation);
            spawned.transform.parent = this.transform;

            // r is -2 or 2, so obstacles sit at x 8 or 12, spaced 3 units up from the spawner.
            spawned.transform.position = new Vector3(r + 10, transform.position.y + 3 * i + 3, 0);
            spawned.GetComponentInChildren<SpriteRenderer>().sprite = obsSprite;
        } 
        GameObject wb = Instantiate(winBar, transform.position, transform.rotation);
        wb.transform.parent = this.transform;

        // With 20 obstacles y is -61, so the bar goes to x 5, world y 61.
        wb.transform.position = new Vector3 (-5 + 10, -y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            // Each release moves the track down one row and adds a step; three releases give
            // counter 3 and a track 9 units lower.
            transform.position = new Vector3(transform.position.x, transform.position.y - 3, 0);
            Debug.Log(transform.position.y);
            counter++;

        }
    }
}
