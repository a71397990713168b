/*
 * Play-mode tests for the sliding-tile puzzle, where Yin uses WASD and Yang uses the arrow keys on
 * separate boards. They cover the tutorial, the energy gate, the delayed Skip button, reset, hint
 * and the win flow, plus a separate MoveTest scene. Both solution strings feed press commands, and
 * At reads tile positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PuzzleTests : PlayTest
{
    /// <summary>Solves the scramble 3 7 8 / 6 1 5 / 2 4 _ by moving the blank (left, up, right, down).</summary>
    const string Solution = "A A W D W A S D S D W W A S S A W D D S A W D S";
    /// <summary>
    /// Yang's key-for-key counterpart of Solution: W A S D become Up, Left, Down and Right.
    /// </summary>
    const string YangSolution = "LeftArrow LeftArrow UpArrow RightArrow UpArrow LeftArrow DownArrow RightArrow DownArrow RightArrow UpArrow UpArrow "
        + "LeftArrow DownArrow DownArrow LeftArrow UpArrow RightArrow RightArrow DownArrow LeftArrow UpArrow RightArrow DownArrow";

    static Vector3 At(string tile) => GameObject.Find(tile).transform.position;

    [Fact]
    public void TutorialThenStartAddsBothSidesAndTheSkipShowsAfterItsDelay()
    {
        Start("Puzzle");
        // With both energy points used, Start does not open the boards and prints "No Energy".
        Energy.gameLost[0] = Energy.gameLost[1] = true;
        Do("click Next");
        Assert.True(Active("PuzzleManager/Tutorial/2") && !Active("PuzzleManager/Tutorial/1"));
        Do("click Start");
        Assert.False(Active("Map1"));
        Assert.Contains("No Energy", Printed);

        Start("Puzzle");
        Do("click Next", "click Start");
        Assert.True(StartPuzzle.gameStarted && Active("Map1") && Active("Map1Yang") && !Active("PuzzleManager/Tutorial"));
        Assert.False(Active("Skip"));
        // Skip appears after five seconds and goes straight to Interlude.
        Do("wait 5");
        Assert.True(Active("Skip"));
        Do("click Skip");
        Assert.Equal("Interlude", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void KeysSlideTilesAndSolvingBothSidesWins()
    {
        Start("Puzzle");
        Do("click Next", "click Start", "press D S");
        Assert.Equal(new Vector3(3, -2.2f, 0), At("Map9"));
        Do("press A");
        Assert.Equal(new Vector3(0, -2.2f, 0), At("Map9"));
        Assert.Equal(new Vector3(3, -2.2f, 0), At("Map4"));
        // Reset puts the moved tiles back at the checked positions.
        Do("click YinReset");
        Assert.Equal(new Vector3(3, -2.2f, 0), At("Map9"));
        Assert.Equal(new Vector3(0, -2.2f, 0), At("Map4"));
        Do("click YinHintButton");
        Assert.True(Active("YinHint"));
        Do("click YinHintButton");
        Assert.False(Active("YinHint"));

        // Solving Yin's board fires only YinMap's gameWon trigger. PuzzleWon waits for Yang's
        // board too.
        Do("press " + Solution);
        Assert.True(MovePieces.yinPuzzleWon);
        Assert.Equal("gameWon", Get<Animator>("YinMap").lastTrigger);
        Assert.Null(Get<Animator>("YangMap").lastTrigger);
        Assert.False(Active("YinPuzzle") || Active("YinCanvas") || Active("PuzzleWon"));
        Assert.Equal(new Vector3(0, 2.2f, 0), At("Map2"));
        Do("press " + YangSolution);
        Assert.True(MovePiecesYang.yangPuzzleWon && Active("PuzzleWon"));
        Assert.Equal(new Vector3(103, -2.2f, 0), At("Map9Yang"));
        Do("click Continue");
        Assert.Equal("Interlude", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MoveTestSolvingSetsItsOwnWinFlag()
    {
        Start("MoveTest");
        // The MoveTest scene uses its own win flag, and its test objects are gone after solving.
        Do("press " + YangSolution);
        Assert.True(MoveTest.yangPuzzleWon);
        Assert.False(MovePiecesYang.yangPuzzleWon || Active("TestPuzzle") || Active("TestReset"));
    }
}
