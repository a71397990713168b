/*
 * Kinds of command a DialogueCommand can carry: pauses, speed changes, and animation start and end
 * markers.
 */
using UnityEngine;

public enum DialogueCommandType
{
    Pause,
    TextSpeedChange,
    AnimStart,
    AnimEnd,
}
