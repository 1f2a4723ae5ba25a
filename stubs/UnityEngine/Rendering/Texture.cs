// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and Sprite: nothing is drawn; a texture keeps its size.
namespace UnityEngine;

public class Texture : Object
{
    internal int m_Width, m_Height;

    internal Texture() { }
}

public class Texture2D : Texture
{
    static Texture2D s_Black;

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
        m_Width = width;
        m_Height = height;
    }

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

    /// <summary>Nothing is drawn, so there are no pixels to copy.</summary>
    public void ReadPixels(Rect source, int destX, int destY) { }

    /// <summary>Nothing is drawn, so there is nothing to upload.</summary>
    public void Apply() { }
}

public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
    {
        m_Width = width;
        m_Height = height;
    }

    public int width { get { return m_Width; } }
    public int height { get { return m_Height; } }
}

public sealed class Sprite : Object
{
    internal Sprite(string name) { this.name = name; }
}
