using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogueTests : PlayTest
{
    [Fact]
    public void ParserTakesEachTagOutAtItsPosition()
    {
        List<DialogueCommand> commands = DialogueUtility.ProcessInputString("Hi<pause:0.5> you,<speed:12> <anim:wave>look</anim> <anim:shake>out", out string text);
        Assert.Equal("Hi you, look out", text);
        Assert.Equal(new[] { DialogueCommandType.Pause, DialogueCommandType.TextSpeedChange, DialogueCommandType.AnimStart, DialogueCommandType.AnimEnd, DialogueCommandType.AnimStart },
            commands.Select(c => c.type));
        // Positions count characters of the stripped text: the pause follows "Hi" at 2, the speed
        // change follows "Hi you," at 7, and the wave starts after the space at 8.
        Assert.Equal(new[] { 2, 7, 8, 12, 13 }, commands.Select(c => c.position));
        Assert.Equal(new[] { 0.5f, 12f }, commands.Take(2).Select(c => c.floatValue));
        Assert.Equal(new[] { TextAnimationType.wave, TextAnimationType.shake }, commands.Where(c => c.type == DialogueCommandType.AnimStart).Select(c => c.textAnimValue));

        // Tags the parser does not know, such as <b>, stay in the text and give no command.
        Assert.Empty(DialogueUtility.ProcessInputString("No <b>tags</b> here", out text));
        Assert.Equal("No <b>tags</b> here", text);
    }

    [Fact]
    public void AnimatorTypesOnTheLineTimingAndWavesOnlyItsRange()
    {
        Start("Blank");
        var box = new GameObject("Box").AddComponent<TextMeshProUGUI>();
        var animator = new DialogueVertexAnimator(box);
        bool finished = false;
        var commands = DialogueUtility.ProcessInputString("ab<pause:1>c<speed:2>d<anim:wave>ef</anim>", out string text);
        box.gameObject.AddComponent<MonoBehaviour>().StartCoroutine(animator.AnimateTextIn(commands, text, null, () => finished = true));
        Assert.True(animator.textAnimating);
        Do("wait 0.5");
        Assert.Equal(2, box.maxVisibleCharacters);
        Do("wait 0.8");
        Assert.Equal(4, box.maxVisibleCharacters);
        // After the pause the count holds at 4 through 1.4 s; all 6 are shown, and the done
        // callback has run, only by 2.4 s.
        Do("wait 0.1");
        Assert.Equal(4, box.maxVisibleCharacters);
        Assert.False(finished);
        Do("wait 1");
        Assert.Equal(6, box.maxVisibleCharacters);
        Assert.True(finished);
        Vector3[] vertices = box.textInfo.meshInfo[0].vertices;
        // Characters a to d lie outside the wave and keep their rest quads: character i spans x i
        // to i+1 and y 0 to 1, so vertex 6 is b's corner at (2, 1).
        Assert.All(Enumerable.Range(0, 16), v => Assert.Equal(v / 4 + (v % 4 > 1 ? 1 : 0), vertices[v].x));
        Assert.All(Enumerable.Range(0, 16), v => Assert.Equal(v % 4 == 1 || v % 4 == 2 ? 1 : 0, vertices[v].y));
        // Vertices 16 to 23 are e and f inside <anim:wave>; at least one of them has left its rest
        // height.
        Assert.Contains(Enumerable.Range(16, 8), v => vertices[v].y != (v % 4 == 1 || v % 4 == 2 ? 1 : 0));

        // Clearing textAnimating stops the wave, so heights no longer change from frame to frame.
        animator.textAnimating = false;
        Do("wait 0.1");
        float[] still = vertices.Select(v => v.y).ToArray();
        Do("wait 0.1");
        Assert.Equal(still, vertices.Select(v => v.y));
    }

    [Fact]
    public void ProloguePlaysLineByLineThenLoadsTheRoomDialogue()
    {
        Start("Prologue");
        Do("press Space", "wait 3");
        Assert.Contains("\"Long ago, two rooms stood side by side. In one lived Yin, in the other Yang.\"", Show("DialogueText"));
        Assert.True(Active("NextButton") && !Active("Play"));
        Do("press Space", "wait 3");
        Assert.Contains("\"Each could see only half of the world.\"", Show("DialogueText"));
        Assert.Contains("\"What happened?\"", Show("NextText"));
        Assert.Equal("English", Get<TMP_Text>("DialogueText").font.name);
        Do("press Space");
        Assert.True(Active("Play") && !Active("NextButton"));
        Do("press Space", "press Space");
        Assert.Equal("Dialogue", SceneManager.GetActiveScene().name);

        Start("Prologue");
        Do("click Skip");
        Assert.Equal("MergeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RoomDialoguePlaysBothBoxesSetsSpeakersAndBackgroundsThenMovesOn()
    {
        Start("Dialogue");
        Do("press Space", "wait 2");
        Assert.Contains("\"Brother, wake up!\"", Show("YinText"));
        Assert.Contains("\"Father, is it morning?\"", Show("YangText"));
        Assert.True(Active("YinTalk") && !Active("BrotherTalk") && !Active("YangTalk") && Active("FatherTalk"));
        Assert.False(Active("Yin") || Active("Yang"));
        Do("press Return", "wait 2");
        Assert.True(!Active("YinTalk") && Active("BrotherTalk") && Active("YangTalk") && !Active("FatherTalk"));
        Do("press Space", "press Space", "press Space", "press Space", "wait 3");
        Assert.Contains("\"We should go out there.\"", Show("YinText"));
        Assert.Contains("[yinStreet]", Show("YinBg"));
        Assert.Contains("[yangStreet]", Show("YangBg"));
        Assert.False(Active("Brother") || Active("Father"));
        Do("press Space");
        Assert.Equal("MergeScene", SceneManager.GetActiveScene().name);

        Start("Dialogue");
        // Lines are split on ';'. Yin has two lines and Yang four, and the press after Yin's last
        // line leaves for MergeScene with Cuatro never shown.
        Get<ClickthroughRoom>("Room").room1Text = new TextAsset("One;Two");
        Get<ClickthroughRoom>("Room").room2Text = new TextAsset("Uno;Dos;Tres;Cuatro");
        Do("press Space", "press Space", "wait 1");
        Assert.Contains("\"Dos\"", Show("YangText"));
        Do("press Space", "wait 1");
        Assert.Contains("\"Two\"", Show("YinText"));
        Assert.Contains("\"Tres\"", Show("YangText"));
        Do("press Space");
        Assert.Equal("MergeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ButtonDialoguePlaysTheFirstThenTheNextThenTheLaterLine()
    {
        Start("ButtonDialogue");
        Assert.False(Active("Next") || Active("Play2"));
        Do("click Play1", "wait 2");
        Assert.Contains("\"Press the button to begin.\"", Show("Text"));
        Do("click Next", "wait 2");
        Assert.Contains("\"The moon is full tonight.\"", Show("Text"));
        Assert.Equal("English", Get<TMP_Text>("Text").font.name);
        Assert.False(Active("Next"));
        Do("click Play2", "wait 2");
        Assert.Contains("\"Chang'e is waiting for you.\"", Show("Text"));
    }

    [Fact]
    public void NpcTalkTypesTheFirstLineLetterByLetter()
    {
        Start("NPCTalk");
        Assert.False(Active("DialogueBox"));
        Do("click Grandpa", "wait 0.5");
        // Half a second in, only the first word has been typed.
        Assert.Equal("Welcome", Get<TMP_Text>("DialogueText").text);
        Do("wait 5");
        Assert.Equal("Welcome home. The lanterns are lit tonight.", Get<TMP_Text>("DialogueText").text);
    }
}
