using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Types a processed dialogue line into one text box and moves the characters of its shake and wave
/// ranges every frame, through the text's per-character vertices.
/// </summary>
public class DialogueVertexAnimator
{
    /// <summary>
    /// True while AnimateTextIn runs. Setting it false ends the running animation at its next frame.
    /// </summary>
    public bool textAnimating = false;
    private readonly TMP_Text textBox;
    /// <summary>
    /// Counts the lines started, so a newer line ends the animation of an older one in the same box.
    /// </summary>
    private int linesStarted = 0;

    private const float defaultCharactersPerSecond = 30f;
    private const float shakeMagnitude = 0.08f;
    private const float waveHeight = 0.15f;
    private const float waveSpeed = 6f;
    private const float waveSpacing = 0.6f;

    public DialogueVertexAnimator(TMP_Text _textBox)
    {
        textBox = _textBox;
    }

    /// <summary>
    /// Reveals processedMessage one character at a time. Commands take effect when typing reaches their
    /// position: a pause waits its seconds, a speed change sets the characters per second. onFinish is
    /// called once every character is shown.
    /// </summary>
    public IEnumerator AnimateTextIn(List<DialogueCommand> commands, string processedMessage, AudioClip voiceSound, Action onFinish = null)
    {
        textAnimating = true;
        int line = ++linesStarted;
        float secondsPerCharacter = 1f / defaultCharactersPerSecond;
        float timeOfNextCharacter = Time.time;
        int nextCommand = 0;
        int shown = 0;
        bool finished = false;
        List<TextAnimInfo> animations = SeparateOutTextAnimInfo(commands, processedMessage.Length);

        textBox.text = processedMessage;
        textBox.maxVisibleCharacters = 0;
        textBox.ForceMeshUpdate();
        TMP_CharacterInfo[] characters = textBox.textInfo.characterInfo;
        Vector3[] vertices = textBox.textInfo.meshInfo[0].vertices;
        Vector3[] restVertices = (Vector3[])vertices.Clone();

        while (textAnimating && line == linesStarted)
        {
            while (shown < processedMessage.Length && Time.time >= timeOfNextCharacter)
            {
                if (nextCommand < commands.Count && commands[nextCommand].position <= shown)
                {
                    DialogueCommand command = commands[nextCommand++];
                    if (command.type == DialogueCommandType.Pause)
                    {
                        timeOfNextCharacter += command.floatValue;
                    }
                    else if (command.type == DialogueCommandType.TextSpeedChange)
                    {
                        secondsPerCharacter = 1f / command.floatValue;
                    }
                    continue;
                }
                shown++;
                textBox.maxVisibleCharacters = shown;
                AudioSource.PlayClipAtPoint(voiceSound, Vector3.zero);
                timeOfNextCharacter += secondsPerCharacter;
            }
            if (!finished && shown == processedMessage.Length)
            {
                finished = true;
                onFinish?.Invoke();
            }

            foreach (TextAnimInfo animation in animations)
            {
                for (int i = animation.startIndex; i < animation.endIndex; i++)
                {
                    Vector3 offset = animation.type == TextAnimationType.shake
                        ? new Vector3(UnityEngine.Random.Range(-shakeMagnitude, shakeMagnitude), UnityEngine.Random.Range(-shakeMagnitude, shakeMagnitude), 0)
                        : new Vector3(0, Mathf.Sin(Time.time * waveSpeed + i * waveSpacing) * waveHeight, 0);
                    int first = characters[i].vertexIndex;
                    for (int v = first; v < first + 4; v++)
                    {
                        vertices[v] = restVertices[v] + offset;
                    }
                }
            }
            textBox.UpdateVertexData();
            yield return null;
        }
    }

    /// <summary>
    /// Pairs each AnimStart with the next AnimEnd into a range; a range left open runs to the end.
    /// </summary>
    private static List<TextAnimInfo> SeparateOutTextAnimInfo(List<DialogueCommand> commands, int length)
    {
        List<TextAnimInfo> result = new List<TextAnimInfo>();
        foreach (DialogueCommand command in commands)
        {
            if (command.type == DialogueCommandType.AnimStart)
            {
                result.Add(new TextAnimInfo { startIndex = command.position, endIndex = length, type = command.textAnimValue });
            }
            else if (command.type == DialogueCommandType.AnimEnd && result.Count > 0)
            {
                TextAnimInfo open = result[result.Count - 1];
                open.endIndex = Math.Min(open.endIndex, command.position);
                result[result.Count - 1] = open;
            }
        }
        return result;
    }
}
