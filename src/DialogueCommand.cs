using UnityEngine;

/// <summary>
/// One command fired when typing reaches position; which value field applies depends on type.
/// </summary>
public struct DialogueCommand
{
    public int position; // 타이핑 위치
    public DialogueCommandType type;
    public float floatValue;
    public string stringValue;
    public TextAnimationType textAnimValue; // 텍스트 애니메이션 타입
}
