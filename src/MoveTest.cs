/*
 * Runs the Yang copy of the 3-by-3 sliding-tile puzzle without hint map or canvas handling, and
 * logs both arrays after each move attempt. Board state is positions, tile numbers with 9 for the
 * blank, and pieces, the matching objects, both in reading order from the top-left cell. Start
 * finds the tiles by name, then StartingArrangement sets the scrambled layout. Each key release
 * swaps the blank with a neighbour in both arrays before ArrangeTiles redraws all tiles. Update
 * stops accepting moves once positions equals winArray.
 */
using System.Linq;
using UnityEngine;

public class MoveTest : MonoBehaviour
{
    private int temp;
    private int blankPosition;
    private int tempPosition;
    public GameObject GameWonUI;
    public GameObject ResetButton;
    /// <summary>
    /// Belongs to this class alone: a static field with the same name in another class is a
    /// separate variable.
    /// </summary>
    public static bool yangPuzzleWon;

    /// <summary>
    /// Columns at x 97, 100 and 103; cell i is drawn at (xAxis[i % 3], yAxis[2 - i / 3]), so cells
    /// 0 to 2 are the top row at y 2.2.
    /// </summary>
    private float[] xAxis = new float[3] { 97f, 100f, 103f};
    private float[] yAxis = new float[3] { -2.2f, 0f, 2.2f};
    int[] positions = new int[9] { 3, 7, 8, 6, 1, 5, 2, 4, 9 }; //3 7 8 6 1 5 2 4 9
    /// <summary>
    /// Solved order: tiles 1 to 8 in reading order with the blank (9) in the bottom-right cell.
    /// </summary>
    int[] winArray = new int[9] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    private GameObject map1, map2, map3, map4, map5, map6, map7, map8, mapBlank;
    /// <summary>
    /// Parallel to positions: pieces[i] is the object whose number is positions[i], and both arrays
    /// are swapped together.
    /// </summary>
    private GameObject[] pieces;

    /// <summary>
    /// Holds the displaced object while pieces is swapped.
    /// </summary>
    private GameObject mapTemp;

    void Start()
    {
        MapPieceFind();
        StartingArrangement();
        GameWonUI.SetActive(false);
    }

    void Update()
    {
        // Compared element by element each frame; any misplaced tile sends control to MoveBlock.
        if (positions.SequenceEqual(winArray))
        {
            ResetButton.SetActive(false);
            mapBlank.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
            // Only a left binding of LeftArrow sets yangPuzzleWon and deactivates this object;
            // with another binding the solved branch keeps running each frame.
            if (left == KeyCode.LeftArrow)
            {
                yangPuzzleWon = true;
                Debug.Log(yangPuzzleWon);
                gameObject.SetActive(false);
            }
        }
        else
        {
            MoveBlock();
        }

    }

    /// <summary>
    /// All four keys are checked every frame, so releases in the same frame each apply, in the
    /// order left, up, right, down.
    /// </summary>
    void MoveBlock()
    {
        if (Input.GetKeyUp(left))
        {
            MoveLeft();

        }
        if (Input.GetKeyUp(up))
        {
            MoveUp();
        }
        if (Input.GetKeyUp(right))
        {
            MoveRight();
        }
        if (Input.GetKeyUp(down))
        {
            MoveDown();
        }
    }

    /// <summary>
    /// Uses the same Yang tile names, and GameObject.Find skips inactive objects, so the tiles must
    /// be active when Start runs. StartingArrangement replaces this pieces order immediately.
    /// </summary>
    void MapPieceFind()
    {
        map1 = GameObject.Find("Map1Yang");
        map2 = GameObject.Find("Map2Yang");
        map3 = GameObject.Find("Map3Yang");
        map4 = GameObject.Find("Map4Yang");
        map5 = GameObject.Find("Map5Yang");
        map6 = GameObject.Find("Map6Yang");
        map7 = GameObject.Find("Map7Yang");
        map8 = GameObject.Find("Map8Yang");
        mapBlank = GameObject.Find("Map9Yang");

        pieces = new GameObject[9] { map1, map2, map3, map4, map5, map6, map7, map8, mapBlank };
    }

    /// <summary>
    /// Returns the board to the scrambled start, dropping all moves so far.
    /// </summary>
    public void Reset()
    {
        StartingArrangement();
        Debug.Log("reset");
    }

    /// <summary>
    /// Sets each cell's tile in the transform, positions and pieces together; a change to the start
    /// layout must touch all three for the same cell. Requires MapPieceFind first.
    /// </summary>
    void StartingArrangement()
    {
        map3.gameObject.transform.position = new Vector3(xAxis[0], yAxis[2], 0);
        positions[0] = 3;

        map7.gameObject.transform.position = new Vector3(xAxis[1], yAxis[2], 0);
        positions[1] = 7;

        map8.gameObject.transform.position = new Vector3(xAxis[2], yAxis[2], 0);
        positions[2] = 8;

        map6.gameObject.transform.position = new Vector3(xAxis[0], yAxis[1], 0);
        positions[3] = 6;

        map1.gameObject.transform.position = new Vector3(xAxis[1], yAxis[1], 0);
        positions[4] = 1;

        map5.gameObject.transform.position = new Vector3(xAxis[2], yAxis[1], 0);
        positions[5] = 5;

        map2.gameObject.transform.position = new Vector3(xAxis[0], yAxis[0], 0);
        positions[6] = 2;

        map4.gameObject.transform.position = new Vector3(xAxis[1], yAxis[0], 0);
        positions[7] = 4;

        mapBlank.gameObject.transform.position = new Vector3(xAxis[2], yAxis[0], 0);
        positions[8] = 9;

        pieces[0] = map3;
        pieces[1] = map7;
        pieces[2] = map8;
        pieces[3] = map6;
        pieces[4] = map1;
        pieces[5] = map5;
        pieces[6] = map2;
        pieces[7] = map4;
        pieces[8] = mapBlank;

        // Moves assign temp and tempPosition before reading them and rescan for the blank, so only
        // blankPosition 8 describes the board.
        temp = 10;
        tempPosition = 11;
        blankPosition = 8;

    }

    /// <summary>
    /// Repositions all nine tiles from pieces rather than only the swapped pair. Example: pieces[3]
    /// lands at (97, 0), the middle-left cell.
    /// </summary>
    void ArrangeTiles ()
    {
        pieces[0].gameObject.transform.position = new Vector3(xAxis[0], yAxis[2], 0);

        pieces[1].gameObject.transform.position = new Vector3(xAxis[1], yAxis[2], 0);

        pieces[2].gameObject.transform.position = new Vector3(xAxis[2], yAxis[2], 0);

        pieces[3].gameObject.transform.position = new Vector3(xAxis[0], yAxis[1], 0);

        pieces[4].gameObject.transform.position = new Vector3(xAxis[1], yAxis[1], 0);

        pieces[5].gameObject.transform.position = new Vector3(xAxis[2], yAxis[1], 0);

        pieces[6].gameObject.transform.position = new Vector3(xAxis[0], yAxis[0], 0);

        pieces[7].gameObject.transform.position = new Vector3(xAxis[1], yAxis[0], 0);

        pieces[8].gameObject.transform.position = new Vector3(xAxis[2], yAxis[0], 0);
    }

    /// <summary>
    /// Swaps the blank with the tile to its left. Refusing a blank in cells 0, 3 or 6 keeps
    /// blankPosition - 1 in the same row and non-negative.
    /// </summary>
    private void MoveLeft()
    {
        if (positions[0] != 9 && positions[3] != 9 && positions[6] != 9)
        {
            // Only one cell holds 9, so blankPosition ends at the blank's cell.
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }
            // Starting layout example: blank at 8, tempPosition 7, so tile 4 moves to cell 8 and
            // the blank to 7.
            tempPosition = blankPosition - 1;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();


        }
        // Logs after every attempt, including refused ones.
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
        // Logs the tile objects in cell order, which shows whether pieces still matches positions.
        Debug.Log(pieces[0] + ", " + pieces[1] + ", " + pieces[2] + ", " + pieces[3] + ", " + pieces[4] + ", " + pieces[5] + ", " + pieces[6] + ", " + pieces[7] + ", " + pieces[8]);
    }

    private void MoveRight()
    {
        // Refusing a blank in cells 2, 5 or 8 keeps blankPosition + 1 from wrapping to the next
        // row.
        if (positions[2] != 9 && positions[5] != 9 && positions[8] != 9)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }
            tempPosition = blankPosition + 1;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();
            


        }
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
        Debug.Log(pieces[0] + ", " + pieces[1] + ", " + pieces[2] + ", " + pieces[3] + ", " + pieces[4] + ", " + pieces[5] + ", " + pieces[6] + ", " + pieces[7] + ", " + pieces[8]);
    }

    private void MoveUp()
    {
        // A blank in cells 0 to 2 is refused, so blankPosition - 3 is never negative; blank at 7
        // swaps with cell 4.
        if (positions[0] != 9 && positions[1] != 9 && positions[2] != 9)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }

            tempPosition = blankPosition - 3;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();


        }
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
        Debug.Log(pieces[0] + ", " + pieces[1] + ", " + pieces[2] + ", " + pieces[3] + ", " + pieces[4] + ", " + pieces[5] + ", " + pieces[6] + ", " + pieces[7] + ", " + pieces[8]);
    }

    private void MoveDown()
    {
        // A blank in cells 6 to 8 is refused, so blankPosition + 3 is at most 8.
        if (positions[6] != 9 && positions[7] != 9 && positions[8] != 9)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }

            tempPosition = blankPosition + 3;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();
        }
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
        Debug.Log(pieces[0] + ", " + pieces[1] + ", " + pieces[2] + ", " + pieces[3] + ", " + pieces[4] + ", " + pieces[5] + ", " + pieces[6] + ", " + pieces[7] + ", " + pieces[8]);
    }

    /// <summary>
    /// Assigned in the Inspector; left also decides in Update whether this instance records the
    /// win.
    /// </summary>
    public KeyCode left;
    public KeyCode right;
    public KeyCode up;
    public KeyCode down;
}
