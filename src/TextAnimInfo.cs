/*
 * Records a text span by start and end index, with the animation effect applied to it.
 */
using UnityEngine;

[System.Serializable]
public struct TextAnimInfo
{
    public int startIndex;
    public int endIndex;
    public TextAnimationType type;
}

public enum TextAnimationType
{
    none,
    shake,
    wave,
}
