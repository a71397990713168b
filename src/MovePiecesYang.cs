/*
 * Drives a second copy of the 3-by-3 sliding-tile puzzle, using tiles whose names end in "Yang" on
 * a grid centred at x = 100. Board state is two parallel arrays in reading order from the top row:
 * positions holds tile numbers (9 is the blank) and pieces holds the matching objects. Start finds
 * the tiles, then StartingArrangement lays out the scrambled board. Key releases swap the blank
 * with a neighbour in both arrays, and ArrangeTiles redraws all tiles. Update checks positions
 * against winArray each frame and ignores input once solved.
 */
using System.Linq;
using UnityEngine;

public class MovePiecesYang : MonoBehaviour
{
    private int temp;
    private int blankPosition;
    private int tempPosition;
    public GameObject GameWonUI;
    public GameObject ResetButton;
    public GameObject hintMap;
    public GameObject canvas;
    /// <summary>
    /// Static, so readable from other scripts without a reference to this component; set only when
    /// the board is solved and left is bound to LeftArrow.
    /// </summary>
    public static bool yangPuzzleWon;

    /// <summary>
    /// Columns at x 97, 100 and 103; ArrangeTiles maps cell i to (xAxis[i % 3], yAxis[2 - i / 3]),
    /// so cell 0 is top-left.
    /// </summary>
    private float[] xAxis = new float[3] { 97f, 100f, 103f };
    private float[] yAxis = new float[3] { -2.2f, 0f, 2.2f };
    int[] positions = new int[9] { 3, 7, 8, 6, 1, 5, 2, 4, 9 }; //3 7 8 6 1 5 2 4 9
    /// <summary>
    /// Target order: tiles 1 to 8 in reading order with the blank, tile 9, last.
    /// </summary>
    int[] winArray = new int[9] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    private GameObject map1, map2, map3, map4, map5, map6, map7, map8, mapBlank;
    /// <summary>
    /// pieces[i] must always be the object numbered positions[i]; every swap updates both arrays
    /// together.
    /// </summary>
    private GameObject[] pieces;

    /// <summary>
    /// Holds the displaced object during a swap and is written before each read.
    /// </summary>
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
        // True only when every cell holds its own number; until then each frame goes to MoveBlock
        // instead.
        if (positions.SequenceEqual(winArray))
        {
            ResetButton.SetActive(false);
            hintMap.SetActive(false);
            canvas.SetActive(false);
            mapBlank.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
            // Only a left binding of LeftArrow sets the flag and deactivates this object;
            // otherwise the solved branch repeats every frame.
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
    /// GetKeyUp is true only in the frame of release; all four checks run, so several moves can
    /// happen in one frame, in the order left, up, right, down.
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
    /// GameObject.Find skips inactive objects, so each Yang tile must exist and be active at Start.
    /// The pieces order built here is overwritten by StartingArrangement.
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
    /// Puts back the scrambled start layout in both arrays and on screen.
    /// </summary>
    public void Reset()
    {
        StartingArrangement();
        Debug.Log("reset");
    }

    /// <summary>
    /// Each cell's tile is set in three places that must stay consistent: transform position,
    /// positions and pieces. Depends on MapPieceFind having filled the map fields.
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

        // temp and tempPosition are assigned in each move before any read, and the blank scan
        // resets blankPosition, so these values only match the start layout.
        temp = 10;
        tempPosition = 11;
        blankPosition = 8;

    }

    /// <summary>
    /// Redraws the whole board from pieces. Example: pieces[5] goes to (103, 0), the middle-right
    /// cell.
    /// </summary>
    void ArrangeTiles()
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
    /// Swaps the blank with its left neighbour, so that tile slides right. Refusing when the blank
    /// is at cell 0, 3 or 6 keeps blankPosition - 1 inside the same row.
    /// </summary>
    private void MoveLeft()
    {
        if (positions[0] != 9 && positions[3] != 9 && positions[6] != 9)
        {
            // The board holds one 9, so the scan ends with blankPosition at the blank's cell.
            for (int i = 0; i < positions.Length; i++)
            {
                if (positions[i] == 9)
                {
                    blankPosition = i;
                }
            }
            // Example from the start layout: blank at 8 gives tempPosition 7, moving tile 4 to
            // cell 8.
            tempPosition = blankPosition - 1;

            temp = positions[tempPosition];
            positions[tempPosition] = 9;
            positions[blankPosition] = temp;

            mapTemp = pieces[tempPosition];
            pieces[tempPosition] = mapBlank;
            pieces[blankPosition] = mapTemp;

            ArrangeTiles();


        }
        // Runs whether or not the move was allowed.
        Debug.Log(positions[0] + ", " + positions[1] + ", " + positions[2] + ", " + positions[3] + ", " + positions[4] + ", " + positions[5] + ", " + positions[6] + ", " + positions[7] + ", " + positions[8]);
    }

    private void MoveRight()
    {
        // Cells 2, 5 and 8 are the right column; with the blank there blankPosition + 1 would wrap
        // to the next row.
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
        // A blank in cells 0 to 2 is refused, so blankPosition - 3 never goes below 0; blank at 5
        // swaps with cell 2.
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
        // A blank in cells 6 to 8 is refused, so blankPosition + 3 stays within 8.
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
    /// Set in the Inspector; left also picks, in Update, whether this instance sets yangPuzzleWon.
    /// </summary>
    public KeyCode left;
    public KeyCode right;
    public KeyCode up;
    public KeyCode down;

    /// <summary>
    /// Flips the hint map between shown and hidden using its own active flag.
    /// </summary>
    public void HintShow()
    {
        if (hintMap.activeSelf == false)
        {
            hintMap.SetActive(true);
        }
        else if (hintMap.activeSelf == true)
        {
            hintMap.SetActive(false);
        }
    }
}
