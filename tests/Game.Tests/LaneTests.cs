/*
 * Play-mode tests for the lane-dodging minigame in the Lumberjack and Showcase scenes. They drive
 * it only through PlayTest's Start and Do commands. Lanes reads the obstacle rows spawned under
 * each spawn object and turns them into keys: the keys that keep a player clear, or the opposite
 * keys that cause a hit. Every test calls Start before it asserts, and Start resets the game's
 * statics. So static flags such as the spawner counters, Energy.gameLost and the collision flags
 * reflect only the current run.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

static class Lanes
{
    /// <summary>The key for each row of obstacles that keeps the player in the free lane: Yin's obstacles
    /// stand at x = -2 or 2, Yang's at 8 or 12.</summary>
    public static string[] SafeKeys(bool yin) => GameObject.Find(yin ? "YinSpawn" : "YangSpawn").transform.Cast<Transform>()
        .Where(t => t.name == "Obstacle(Clone)").OrderBy(t => t.position.y)
        .Select(t => t.position.x < (yin ? 0 : 10) ? (yin ? "D" : "RightArrow") : (yin ? "A" : "LeftArrow")).ToArray();

    /// <summary>
    /// Swaps a key for the other key of the same player's pair. Anything that is not A, D or
    /// LeftArrow falls to LeftArrow, so "RightArrow" gives "LeftArrow".
    /// </summary>
    public static string Unsafe(string key) => key switch { "A" => "D", "D" => "A", "LeftArrow" => "RightArrow", _ => "LeftArrow" };
}

public class LaneTests : PlayTest
{
    /// <summary>Both players start the lane game in the rooms and both reach their bars.</summary>
    static void WinTheLumberjackFromTheRooms()
    {
        // F is Yin's interact key and Return is Yang's. The game opens only after both players
        // have chosen the same minigame.
        Do("move Yin YinRoom/Avoid the Obstacles", "press F", "move Yang YangRoom/Avoid the Obstacles", "press Return");
        Do("click Next", "click Start");
        // SafeKeys is read after Start has been clicked, so the first rows already exist. Yin's
        // whole sequence is pressed first, then Yang's.
        Do("press " + string.Join(" ", Lanes.SafeKeys(true).Concat(Lanes.SafeKeys(false))));
    }

    [Fact]
    public void TutorialThenStartAddsBothLanesAndRunsTheTimer()
    {
        Start("Lumberjack");
        Assert.True(Active("LumberjackManager/Tutorial/1"));
        Assert.False(Active("LumberjackManager/Tutorial/2"));
        Do("click Next");
        Assert.True(Active("LumberjackManager/Tutorial/2") && !Active("LumberjackManager/Tutorial/1"));
        // Before Start is clicked, the timer text is a single blank.
        Assert.Contains("\" \"", Show("Timer"));
        Do("click Start");
        Assert.True(StartGame1.gameStarted);
        Assert.True(Active("Yin") && Active("Yang") && !Active("LumberjackManager/Tutorial"));
        Do("wait 1");
        // One second of play takes the displayed time to 00:58.
        Assert.Contains("\"00:58\"", Show("Timer"));
    }

    [Fact]
    public void EachKeyMovesIntoItsLaneAndAHitStopsBothPlayers()
    {
        Start("Lumberjack");
        Do("click Next", "click Start");
        // Both key lists are captured before any press, so later presses cannot change which rows
        // they describe.
        string[] yin = Lanes.SafeKeys(true), yang = Lanes.SafeKeys(false);
        foreach (string key in yin.Take(2))
        {
            Do("press " + key);
            // A puts Yin at x = -2, and its sprite is the one named for the opposite side,
            // "yinRight".
            Assert.Equal(key == "A" ? -2 : 2, GameObject.Find("Yin").transform.position.x);
            Assert.Equal(key == "A" ? "yinRight" : "yinLeft", Get<SpriteRenderer>("Yin").sprite.name);
        }
        // After two safe steps, YinSpawn sits at y = -6, and Spawner.counter counts Yin's steps.
        // Yang's steps are counted separately in Spawner1.counter.
        Assert.Equal(-6, GameObject.Find("YinSpawn").transform.position.y);
        Assert.Equal(2, Spawner.counter);
        Do("press " + yang[0]);
        Assert.Equal(yang[0] == "LeftArrow" ? 8 : 12, GameObject.Find("Yang").transform.position.x);
        Assert.Equal(1, Spawner1.counter);

        // The scene is restarted so that the hit case starts from zero counters.
        Start("Lumberjack");
        Do("click Next", "click Start");
        // Pressing the opposite of Yin's first safe key steers it into that row.
        Do("press " + Lanes.Unsafe(Lanes.SafeKeys(true)[0]));
        Assert.True(CollisionDetector.collided && Active("YinGameOver"));
        // Once Yin has hit, neither player's count moves. Spawner.counter stays at 1, the hitting
        // step, and Spawner1.counter stays at 0.
        Do("press " + Lanes.SafeKeys(false)[0], "press A");
        Assert.Equal(12, GameObject.Find("Yang").transform.position.x);
        Assert.Equal(0, Spawner1.counter);
        Assert.Equal(1, Spawner.counter);
    }

    [Fact]
    public void BothReachingTheirBarsWinsAndGameWonBringsTheRoomsBack()
    {
        Start("Lumberjack");
        Do("click Next", "click Start");
        Assert.Equal(5, GameObject.Find("YangSpawn").transform.Find("WinBar(Clone)").position.x);
        // Only Yin's keys are pressed, so Yin reaches its bar. GameWon must stay hidden until Yang
        // arrives too.
        Do("press " + string.Join(" ", Lanes.SafeKeys(true)));
        Assert.True(CollisionDetector.yinWin && !CollisionDetector.collided);
        Assert.False(Active("GameWon"));
        Do("press " + string.Join(" ", Lanes.SafeKeys(false)));
        Assert.True(Active("GameWon"));

        Start("MergeScene");
        // This time the same win is played from the rooms, so the minigame scene is unloaded and
        // the rooms and canvas come back.
        WinTheLumberjackFromTheRooms();
        // Index 0 of gamesWon is the lumberjack game.
        Assert.True(GameWon.gamesWon[0]);
        Assert.Contains("Unloaded scene LumberjackYang", Printed);
        Assert.True(Active("YinRoom") && Active("YangRoom") && Active("Canvas"));
        Assert.False(Active("LumberjackManager") || Active("YinLane"));
    }

    [Fact]
    public void ClearingMahjongThenTheLumberjackLoadsTheNextScene()
    {
        Start("MergeScene");
        Do("move Yin YinRoom/Mahjong Memory", "press F", "move Yang YangRoom/Mahjong Memory", "press Return");
        Assert.Equal("Mahjong", UnlockRoom.gamePlaying);
        Assert.False(Active("YinRoom") || Active("Canvas"));
        // The mahjong clear is reported directly instead of being played. The short wait lets the
        // unload happen before the rooms are checked.
        GameWon.GameCleared("mahjong");
        Do("wait 0.1");
        Assert.Contains("Unloaded scene Mahjong", Printed);
        Assert.True(Active("YinRoom") && Active("YangRoom") && Active("Canvas"));
        WinTheLumberjackFromTheRooms();
        // With both minigames cleared, a lumberjack win moves on to the Puzzle scene instead of
        // the rooms.
        Assert.Equal("Puzzle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TimeRunningOutEndsTheGameInRed()
    {
        Start("Lumberjack");
        // The game is not over after 59 seconds but is over by 60.5. Running out of time sets the
        // same collided flag that a hit sets.
        Do("click Next", "click Start", "wait 59");
        Assert.False(Active("GameOver"));
        Do("wait 1.5");
        Assert.True(Active("GameOver") && CollisionDetector.collided);
        Assert.Equal(Color.red, Get<TMP_Text>("Timer").color);
        Do("click Retry");
        // Retry uses the first free energy point, which here is index 0.
        Assert.True(Energy.gameLost[0] && !Energy.gameLost[1]);
        Assert.False(StartGame1.gameStarted);
        Energy.gameLost[0] = false;
        // Only index 1 is marked used, so this retry takes index 0 and leaves both points used.
        Energy.gameLost[1] = true;
        Do("click Next", "click Start", "wait 61", "click Retry");
        Assert.Equal(new[] { true, true }, Energy.gameLost);
    }

    [Fact]
    public void RetryReloadsAndUsesAnEnergyPointUntilNoneIsLeft()
    {
        Start("Lumberjack");
        for (int retry = 1; retry <= 3; retry++)
        {
            Do("click Next", "click Start");
            Do("press " + Lanes.Unsafe(Lanes.SafeKeys(true)[0]), "click YinRetry");
            // Splitting on the full line, newline included, keeps "Loaded scene LumberjackYang"
            // out of the count. Start's own load counts too. For example, retry 2 gives 3 loads.
            // The third retry still reloads, even with no energy left.
            Assert.Equal(retry + 1, Printed.Split("Loaded scene Lumberjack" + System.Environment.NewLine).Length - 1);
            // The first retry uses index 0 and the second uses index 1.
            Assert.Equal(new[] { true, retry > 1 }, Energy.gameLost);
        }
        Assert.Contains("no energy", Printed);

        Start("Lumberjack");
        // With only index 1 used, the retry takes index 0.
        Energy.gameLost[1] = true;
        Do("click Next", "click Start");
        Do("press " + Lanes.Unsafe(Lanes.SafeKeys(true)[0]), "click YinRetry");
        Assert.Equal(new[] { true, true }, Energy.gameLost);
    }
}

public class ShowcaseTests : PlayTest
{
    /// <summary>Each player survives its given number of steps, then runs into its next obstacle.</summary>
    void Play(int yinSteps, int yangSteps)
    {
        Start("Showcase");
        string[] yin = Lanes.SafeKeys(true), yang = Lanes.SafeKeys(false);
        // yin[yinSteps] is the row after the safe steps; Unsafe of its key steers into it. Play
        // calls Start, so each call is a fresh round.
        Do("press " + string.Join(" ", yin.Take(yinSteps)) + " " + Lanes.Unsafe(yin[yinSteps]));
        Do("press " + string.Join(" ", yang.Take(yangSteps)) + " " + Lanes.Unsafe(yang[yangSteps]));
    }

    [Fact]
    public void AHitStopsOnlyThatPlayerAndShowsItsSteps()
    {
        Start("Showcase");
        string[] yin = Lanes.SafeKeys(true);
        // Two safe steps and then a hit give a score of 3, because the hitting step counts.
        Do("press " + yin[0] + " " + yin[1] + " " + Lanes.Unsafe(yin[2]));
        Assert.True(CollisionDetector1.yincollided && !CollisionDetector1.yangcollided);
        Assert.Contains("\"3\"", Show("YinScore"));
        // Yin's counter stays at 3 after its hit, while Yang still moves and counts.
        Do("press " + yin[2]);
        Assert.Equal(3, Spawner.counter);
        Do("press " + Lanes.SafeKeys(false)[0]);
        Assert.Equal(1, Spawner1.counter);
        // The result stays hidden while Yang has not yet hit.
        Assert.False(Active("Result"));
    }

    [Fact]
    public void MoreStepsWinsAndEqualStepsDraw()
    {
        // Yin makes 5 steps, including its hit, against Yang's 3, so Yin wins. The Showcase scene
        // has no GameOver object active.
        Play(4, 2);
        Assert.Contains("\"Yin Won\"", Show("Winner"));
        Assert.False(Active("GameOver"));
        Play(1, 3);
        Assert.Contains("\"Yang Won\"", Show("Winner"));
        Play(2, 2);
        Assert.Contains("\"It's a Draw\"", Show("Winner"));
    }

    [Fact]
    public void RetryUsesEnergyAndClearsTheRoundUntilNoneIsLeft()
    {
        Start("Showcase");
        for (int retry = 1; retry <= 3; retry++)
        {
            Do("press " + Lanes.SafeKeys(true)[0] + " " + Lanes.Unsafe(Lanes.SafeKeys(true)[1]), "click Retry");
            // Only the first two retries reload. For example, retry 3 leaves the count at 3,
            // Start's load plus two.
            Assert.Equal(System.Math.Min(retry, 2) + 1, Printed.Split("Loaded scene Showcase").Length - 1);
            // A round is cleared only when a reload happened, so on the third retry Yin stays
            // collided.
            Assert.Equal(retry < 3, !CollisionDetector1.yincollided && Spawner.counter == 0);
        }
        Assert.Equal(new[] { true, true }, Energy.gameLost);
        Assert.Contains("no energy", Printed);

        Start("Showcase");
        // With only index 1 used, the retry still reloads, taking index 0 and clearing Yin's hit.
        Energy.gameLost[1] = true;
        Do("press " + Lanes.Unsafe(Lanes.SafeKeys(true)[0]), "click Retry");
        Assert.Equal(new[] { true, true }, Energy.gameLost);
        Assert.False(CollisionDetector1.yincollided);
    }
}
