// Assets shared between the scenes, as project assets are in the engine: the blueprint render texture.
using UnityEngine;

public static class Assets
{
    static RenderTexture s_Blueprint;

    /// <summary>What the mission's BlueprintCam draws into and the blueprint window shows.</summary>
    public static RenderTexture BlueprintTexture
    {
        get
        {
            if (s_Blueprint == null)
                s_Blueprint = new RenderTexture(1024, 768, 24, RenderTextureFormat.ARGB32) { name = "BlueprintRT" };
            return s_Blueprint;
        }
    }
}
