/*
 * Runs a 3-by-3 sliding-tile puzzle steered by key releases. Two parallel arrays describe the
 * board cell by cell, in reading order from the top row: positions holds tile numbers, with 9 for
 * the blank, and pieces holds the matching GameObjects. Start must find the tiles by name before
 * StartingArrangement lays out the scrambled board. Each move swaps the blank with a neighbour in
 * both arrays, then ArrangeTiles repositions every tile from pieces. Update compares positions
 * with winArray every frame and stops taking moves once they match.
 */
using System.Linq;
using UnityEngine;

public class MovePieces : MonoBehaviour
{
    private int temp;
    private int blankPosition;
    private int tempPosition;
    public GameObject GameWonUI;
    public GameObject ResetButton;
    public GameObject hintMap;
    public GameObject canvas;
    /// <summary>
    /// Static, so other scripts can read it without a reference to this component; only the solved
    /// branch of Update sets it.
    /// </summary>
    public static bool yinPuzzleWon;

    /// <summary>
    /// ArrangeTiles places cell i at (xAxis[i % 3], yAxis[2 - i / 3]), so yAxis[2] is the top row
    /// and cells 0 to 2 sit there.
    /// </summary>
    private float[] xAxis = new float[3] { -3f, 0f, 3f };
    private float[] yAxis = new float[3] { -2.2f, 0f, 2.2f };
    int[] positions = new int[9] { 3, 7, 8, 6, 1, 5, 2, 4, 9 }; //3 7 8 6 1 5 2 4 9
    /// <summary>
    /// Solved state: tiles 1 to 8 in reading order, with the blank (9) in the bottom-right cell.
    /// </summary>
    int[] winArray = new int[9] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    private GameObject map1, map2, map3, map4, map5, map6, map7, map8, mapBlank;
    /// <summary>
    /// Kept in step with positions: pieces[i] is the object whose number is positions[i].
    /// </summary>
    private GameObject[] pieces;

    private GameObject mapTemp;

    void Start()
    {
        MapPieceFind();
        StartingArrangement();
        GameWonUI.SetActive(false);
        hintMap.SetActive(false);
    }

    void Update()
    {
        // SequenceEqual compares element by element, so the board counts as solved only when every
        // cell holds its own number.
        if (positions.SequenceEqual(winArray))
        {
            ResetButton.SetActive(false);
            hintMap.SetActive(false);
            canvas.SetActive(false);
            mapBlank.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
            // Only an instance whose left key is A records the win and deactivates itself; with
            // any other binding the solved branch keeps running each frame with the flag unset.
            if (left == KeyCode.A)
            {
                yinPuzzleWon = true;
                Debug.Log(yinPuzzleWon);
                gameObject.SetActive(false);
            }
        }
        else
        {
            MoveBlock();
        }

    }

    /// <summary>
    /// Each key is tested on its own, so keys released in the same frame all apply, in the order
    /// left, up, right, down.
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
    /// GameObject.Find returns null for missing or inactive objects, so all nine tiles must be
    /// active when Start runs. StartingArrangement replaces this pieces order at once.
    /// </summary>
    void MapPieceFind()
    {
        map1 = GameObject.Find("Map1");
        map2 = GameObject.Find("Map2");
        map3 = GameObject.Find("Map3");
        map4 = GameObject.Find("Map4");
        map5 = GameObject.Find("Map5");
        map6 = GameObject.Find("Map6");
        map7 = GameObject.Find("Map7");
        map8 = GameObject.Find("Map8");
        mapBlank = GameObject.Find("Map9");

        pieces = new GameObject[9] { map1, map2, map3, map4, map5, map6, map7, map8, mapBlank };
    }

    /// <summary>
    /// Rebuilds positions and pieces from the start layout, discarding any moves made so far.
    /// </summary>
    public void Reset()
    {
        StartingArrangement();
        Debug.Log("reset");
    }

    /// <summary>
    /// Sets the scrambled layout in three places that must agree for each cell: the tile's
    /// transform, positions and pieces. Needs MapPieceFind to have run first.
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

        // Each move rescans for the blank and assigns temp and tempPosition before reading them;
        // blankPosition 8 matches the blank's cell.
        temp = 10;
        tempPosition = 11;
        blankPosition = 8;

    }

    /// <summary>
    /// Moves every tile to its cell's coordinates rather than only the two swapped ones. Example:
    /// pieces[7] goes to (0, -2.2), the bottom middle.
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
    /// Swaps the blank with the tile on its left. The guard refuses when the blank is in the left
    /// column (cells 0, 3, 6), so blankPosition - 1 never wraps into the row above or drops below
    /// 0.
    /// </summary>
    private void MoveLeft()
    {
        if (positions[0] != 9 && positions[3] != 9 && positions[6] != 9)
        {
            // Exactly one cell holds 9, so the scan leaves blankPosition at that cell.
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }
            // From the start layout the blank is at cell 8, so tempPosition is 7: tile 4 moves to
            // cell 8 and the blank to cell 7.
            tempPosition = blankPosition - 1;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();


        }
        // Logs the board after every attempt, including refused moves.
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
    }

    private void MoveRight()
    {
        // Rejecting the right column (cells 2, 5, 8) keeps blankPosition + 1 in the same row.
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
    }

    private void MoveUp()
    {
        // Rejecting the top row (cells 0, 1, 2) keeps blankPosition - 3 non-negative; a blank at 4
        // swaps with cell 1.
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
    }

    private void MoveDown()
    {
        // Rejecting the bottom row (cells 6, 7, 8) keeps blankPosition + 3 at most 8.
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
    }

    /// <summary>
    /// Assigned in the Inspector; besides steering moves, left decides in Update whether this
    /// instance sets yinPuzzleWon.
    /// </summary>
    public KeyCode left;
    public KeyCode right;
    public KeyCode up;
    public KeyCode down;

    /// <summary>
    /// Toggles the hint map using its own active flag; activeSelf ignores whether its parents are
    /// active.
    /// </summary>
    public void HintShow()
    {
        if(hintMap.activeSelf == false)
        {
            hintMap.SetActive(true);
        }
        else if (hintMap.activeSelf == true)
        {
            hintMap.SetActive(false);
        }
    }
}
