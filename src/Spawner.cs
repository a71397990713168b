/*
 * Builds the Yin obstacle track under itself at start. Each A or D release scrolls the track down
 * one row and adds a step to the static counter that the score and win logic read.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject obstacle;
    public GameObject winBar;
    public int numberOfObjectsToSpawn = 20;
    public Sprite obsSprite;
    public static int counter;

void Start()
    {

        int r;
        int y = numberOfObjectsToSpawn * -3 - 1;
        for(int i = 0; i < numberOfObjectsToSpawn; i++){
            // Random.Range(0, 2) gives 0 or 1, so r is -2 or 2. Obstacle i sits at the spawner's y
            // plus 3i + 3, so rows are 3 units apart.
            r = (Random.Range(0 , 2) * 2 - 1) * 2;
            GameObject spawned = Instantiate(obstacle, transform.position, transform.rotation);
            spawned.transform.parent = this.transform;

            spawned.transform.position = new Vector3(r, transform.position.y + 3 * i + 3, 0);
            spawned.GetComponentInChildren<SpriteRenderer>().sprite = obsSprite;
        } 
        GameObject wb = Instantiate(winBar, transform.position, transform.rotation);
        wb.transform.parent = this.transform;

        // With 20 obstacles y is -61, so the bar goes to world y = 61, not relative to the
        // spawner.
        wb.transform.position = new Vector3 (-5, -y, 0);
    }

    // Update is called once per frame
    void Update()
    {
       if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 3, 0);
            Debug.Log(transform.position.y);
            counter++;
        }
    }
}
