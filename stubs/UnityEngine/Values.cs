// Stand-in for the Unity engine's value types and enums that src/ uses.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color32(Color c)
        {
            // Components are not clamped to 0..1 before scaling here, unlike Unity, which clamps
            // them, so values out of range give other bytes.
            return new Color32((byte)System.Math.Round(c.r * 255), (byte)System.Math.Round(c.g * 255), (byte)System.Math.Round(c.b * 255), (byte)System.Math.Round(c.a * 255));
        }
    }

    public enum KeyCode { None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum SystemLanguage { Arabic, Chinese, Dutch, English, French, German, Hebrew, Hungarian, Spanish, ChineseSimplified, ChineseTraditional, Unknown }
}
