// Stand-in for TextMeshPro: TMP_Text holds its text and lays the characters out one after another, four
// vertices each, in textInfo; the text shown is the first maxVisibleCharacters characters.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public struct TMP_CharacterInfo
    {
        public char character;
        public bool isVisible;
        public int vertexIndex;
    }

    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { vertices = new Vector3[0] } };
    }

    public class TMP_Text : Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public float fontSize = 36;
        public int maxVisibleCharacters = 99999;
        public TMP_TextInfo textInfo = new TMP_TextInfo();

        /// <summary>Lays the text out anew: character i spans x = i to i + 1, y = 0 to 1.</summary>
        public void ForceMeshUpdate()
        {
            textInfo.characterCount = text.Length;
            textInfo.characterInfo = new TMP_CharacterInfo[text.Length];
            Vector3[] vertices = textInfo.meshInfo[0].vertices = new Vector3[text.Length * 4];
            for (int i = 0; i < text.Length; i++)
            {
                textInfo.characterInfo[i] = new TMP_CharacterInfo { character = text[i], isVisible = !char.IsWhiteSpace(text[i]), vertexIndex = i * 4 };
                vertices[i * 4] = new Vector3(i, 0, 0);
                vertices[i * 4 + 1] = new Vector3(i, 1, 0);
                vertices[i * 4 + 2] = new Vector3(i + 1, 1, 0);
                vertices[i * 4 + 3] = new Vector3(i + 1, 0, 0);
            }
        }

        /// <summary>Would push the changed vertices to the mesh; nothing is drawn here.</summary>
        public void UpdateVertexData() { }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
