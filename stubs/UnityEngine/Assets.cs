// Stand-in for the Unity engine's assets: textures (a PNG's size is read from its header, no pixels
// are drawn), sprites, text assets, fonts, audio clips and state machine behaviours.
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int iWidth, int iHeight) { width = iWidth; height = iHeight; }

        public bool LoadImage(byte[] arrData)
        {
            // A PNG starts with its 8-byte signature; the IHDR chunk then holds width and height.
            if (arrData == null || arrData.Length < 24 || arrData[0] != 0x89 || arrData[1] != (byte)'P') return false;
            width = (arrData[16] << 24) | (arrData[17] << 16) | (arrData[18] << 8) | arrData[19];
            height = (arrData[20] << 24) | (arrData[21] << 16) | (arrData[22] << 8) | arrData[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        private byte[] m_arrBytes;

        public TextAsset(byte[] arrBytes) { m_arrBytes = arrBytes; }
        public byte[] bytes { get { return m_arrBytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_arrBytes).TrimStart('\uFEFF'); } }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject { }
}
