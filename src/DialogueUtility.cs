using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Turns the command tags of a dialogue line into DialogueCommands: &lt;pause:SECONDS&gt;,
/// &lt;speed:CHARS_PER_SECOND&gt;, &lt;anim:shake&gt; or &lt;anim:wave&gt;, and &lt;/anim&gt;.
/// </summary>
public static class DialogueUtility
{
    private static readonly Regex commandTag = new Regex(@"<(pause|speed|anim):([^>]*)>|</anim>");

    /// <summary>
    /// Returns the line without its tags in processedMessage. Each command's position is the index in
    /// processedMessage where its tag stood.
    /// </summary>
    public static List<DialogueCommand> ProcessInputString(string message, out string processedMessage)
    {
        List<DialogueCommand> result = new List<DialogueCommand>();
        StringBuilder text = new StringBuilder();
        int copied = 0;
        foreach (Match tag in commandTag.Matches(message))
        {
            text.Append(message, copied, tag.Index - copied);
            copied = tag.Index + tag.Length;
            DialogueCommand command = new DialogueCommand { position = text.Length };
            string value = tag.Groups[2].Value;
            switch (tag.Groups[1].Value)
            {
                case "pause":
                    command.type = DialogueCommandType.Pause;
                    command.floatValue = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "speed":
                    command.type = DialogueCommandType.TextSpeedChange;
                    command.floatValue = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "anim":
                    command.type = DialogueCommandType.AnimStart;
                    command.textAnimValue = Enum.Parse<TextAnimationType>(value);
                    break;
                default:
                    command.type = DialogueCommandType.AnimEnd;
                    break;
            }
            result.Add(command);
        }
        text.Append(message, copied, message.Length - copied);
        processedMessage = text.ToString();
        return result;
    }
}
