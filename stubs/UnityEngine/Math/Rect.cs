// Stand-in for UnityEngine.Rect: 2D rectangle from position and size.
namespace UnityEngine;

public struct Rect
{
    internal float x, y, m_Width, m_Height;

    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; m_Width = width; m_Height = height; }

    public float width => m_Width;
    public float height => m_Height;
}
