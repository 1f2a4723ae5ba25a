// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and Sprite: nothing is drawn, sizes and the reads and uploads asked for are kept.
namespace UnityEngine;

public class Texture : Object
{
    internal int m_Width, m_Height;

    internal Texture() { }
}

public class Texture2D : Texture
{
    static Texture2D s_Black;
    internal readonly TextureFormat format;
    internal readonly bool mipChain;
    /// <summary>The screen rect last copied by ReadPixels and where it went in the texture.</summary>
    internal Rect m_ReadRect;
    internal Vector2 m_ReadDestination;
    internal int m_ReadCount, m_ApplyCount;

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
        m_Width = width;
        m_Height = height;
        format = textureFormat;
        this.mipChain = mipChain;
    }

    internal int width { get { return m_Width; } }
    internal int height { get { return m_Height; } }
    internal bool applied { get { return m_ApplyCount > 0; } }

    /// <summary>A 4x4 black texture shared by every caller.</summary>
    public static Texture2D blackTexture
    {
        get
        {
            if (s_Black == null)
                s_Black = new Texture2D(4, 4, TextureFormat.RGB24, false) { name = "UnityBlack" };
            return s_Black;
        }
    }

    public void ReadPixels(Rect source, int destX, int destY)
    {
        m_ReadRect = source;
        m_ReadDestination = new Vector2(destX, destY);
        m_ReadCount++;
    }

    public void Apply() { m_ApplyCount++; }
}

public class RenderTexture : Texture
{
    internal readonly int depth;
    internal readonly RenderTextureFormat format;

    public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
    {
        m_Width = width;
        m_Height = height;
        this.depth = depth;
        this.format = format;
    }

    public int width { get { return m_Width; } }
    public int height { get { return m_Height; } }
}

public sealed class Sprite : Object
{
    internal Sprite(string name) { this.name = name; }
}
